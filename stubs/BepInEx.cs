// Stand-in for the BepInEx mod loader; a log source is heard only once it is in Logger.Sources.
using System;
using System.Collections.Generic;

namespace BepInEx
{
    public class BepInPlugin(string GUID, string Name, string Version) : Attribute
    {
        public string GUID { get; } = GUID;
        public string Name { get; } = Name;
        public string Version { get; } = Version;
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour { }
}

namespace BepInEx.Logging
{
    public class ManualLogSource(string sourceName)
    {
        public void LogInfo(object data)
        {
            if (Logger.Sources.Contains(this))
                Console.WriteLine($"[Info   :{sourceName}] {data}");
        }
    }

    public static class Logger { public static readonly List<ManualLogSource> Sources = new(); }
}
