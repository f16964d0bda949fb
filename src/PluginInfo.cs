/*
 * Holds the plugin's identifier, name and version strings that the BepInPlugin attribute reads.
 */
namespace StarsandScarecrow
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "StarsandScarecrow";
        public const string PLUGIN_NAME = "StarsandScarecrow";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}
