/*
 * Tests the loaded plugin against the stub game. A static constructor loads it once and captures
 * its log. Each test starts from a cleared scene holding a GeneralManager whose player stands at
 * (10, 0, 0), spawns enemies through ScoloManager, and checks where one Update sends them.
 */
using System;
using UltimateSurvival.Building;
using UnityEngine;
using Xunit;

public class PluginTests
{
    // Harmony patches hold for the whole process: the plugin is loaded once, as the loader does.
    static readonly System.IO.StringWriter loadLog = new();
    /// <summary>
    /// Console output is redirected only while the plugin loads, so loadLog holds just the loading
    /// messages.
    /// </summary>
    static PluginTests()
    {
        var stdout = Console.Out;
        Console.SetOut(loadLog);
        new GameObject("BepInEx").AddComponent<StarsandScarecrow.StarsandScarecrow>();
        Console.SetOut(stdout);
    }

    readonly GameObject player = new("Player");
    public PluginTests()
    {
        player.transform.position = new Vector3(10, 0, 0);
        // The field initializer has already made the player, so the clear drops it from the scene
        // list; GeneralManager still reaches it.
        UnityEngine.Object.Scene.Clear();
        new GameObject("GeneralManager").AddComponent<GeneralManager>().Player = player;
    }

    static EnemyAI Scolo(float x, float z = 0)
    {
        var spawner = new GameObject("ScoloManager").AddComponent<ScoloManager>();
        spawner.transform.position = new Vector3(x, 0, z);
        spawner.SpawnScolo(1);
        // Scene keeps creation order, so the last EnemyAI is the one just spawned.
        return UnityEngine.Object.FindObjectsOfType<EnemyAI>()[^1];
    }

    static Vector3 Destination(EnemyAI enemy) => enemy.brain.Settings.Movement.Destination;

    [Fact]
    public void LoadingLogsThroughTheScarecrowSource() =>
        Assert.Contains("[Info   :Scarecrow] Starsand Scarecrow Mod Loading", loadLog.ToString());

    [Fact]
    public void SpawnerStartAddsTwoScolos()
    {
        var spawner = new GameObject("ScoloManager").AddComponent<ScoloManager>();
        spawner.Start();
        // With the default Count of 2, four enemies are expected, two more than SpawnScolo's loop
        // creates.
        Assert.Equal(spawner.Count + 2, UnityEngine.Object.FindObjectsOfType<EnemyAI>().Length);
    }

    [Fact]
    public void DeadEnemyGetsNoTick()
    {
        var enemy = Scolo(100);
        enemy.IsDead = true;
        enemy.Update();
        // Update as written ignores IsDead and would aim at the player's (10, 0, 0), so default
        // holds only if the tick is skipped.
        Assert.Equal(default, Destination(enemy));
    }

    [Fact]
    public void EnemyFleesFromTheTrophyWhileThePlayerIsNearIt()
    {
        new GameObject("SCOLO_TROPHY").AddComponent<BuildingPiece>();
        var enemy = Scolo(100);
        enemy.Update();
        // The trophy sits at the origin, 10 from the player, and the enemy at 100 aims as far
        // again away from the player: 100 + (100 - 10) = 190.
        Assert.Equal(new Vector3(190, 0, 0), Destination(enemy));
        Assert.Equal(10, enemy.brain.Settings.Detection.m_TargetSearchDelay);

        player.transform.position = new Vector3(50, 0, 0);
        enemy.Update();
        Assert.Equal(player.transform.position, Destination(enemy));
    }

    [Fact]
    public void OnlyAFleeingEnemyKeepsFleeingInTheOuterBand()
    {
        new GameObject("SCOLO_TROPHY").AddComponent<BuildingPiece>().transform.position = new Vector3(900, 0, 0);
        new GameObject("SCOLO_TROPHY").AddComponent<BuildingPiece>();
        var fleeing = Scolo(100);
        fleeing.Update();
        fleeing.transform.position = new Vector3(120, 0, 30);
        var unmarked = Scolo(120, 30);
        fleeing.Update();
        unmarked.Update();
        // From (120, 0, 30) the step away from the player is (110, 0, 30), giving (230, 0, 60),
        // while the unmarked enemy on the same spot chases.
        Assert.Equal(new Vector3(230, 0, 60), Destination(fleeing));
        Assert.True(fleeing.CantReachDestination);
        Assert.Equal(player.transform.position, Destination(unmarked));
    }
}
