// Plays the host: loads the plugin as the mod loader does, then runs a small scene once.
using System;
using System.Reflection;
using BepInEx;
using UltimateSurvival.Building;
using UnityEngine;
using Plugin = StarsandScarecrow.StarsandScarecrow;

// Name and version come from the BepInPlugin attribute on the plugin class.
var info = typeof(Plugin).GetCustomAttribute<BepInPlugin>();
Console.WriteLine($"Loading {info.Name} {info.Version}");
// Adding the component is what loads the plugin, since AddComponent invokes its non-public Awake
// at once.
new GameObject("BepInEx_Manager").AddComponent<Plugin>();

var player = new GameObject("Player");
player.transform.position = new Vector3(10, 0, 0);
// This must come before spawner.Start, because SpawnScolo finds the player through the first
// GeneralManager in the scene.
new GameObject("GeneralManager").AddComponent<GeneralManager>().Player = player;
new GameObject("SCOLO_TROPHY").AddComponent<BuildingPiece>();
var spawner = new GameObject("ScoloManager").AddComponent<ScoloManager>();
spawner.transform.position = new Vector3(100, 0, 0);
spawner.Start();

// Nothing ticks on its own, so each enemy's Update is called once by hand.
foreach (var enemy in UnityEngine.Object.FindObjectsOfType<EnemyAI>())
{
    enemy.Update();
    Console.WriteLine($"{enemy.name} at {enemy.transform.position} heads for {enemy.brain.Settings.Movement.Destination}");
}
