// Stand-in for the game's classes that the plugin patches and reads.
using System;
using System.Collections.Generic;
using UltimateSurvival;
using UnityEngine;

public class GeneralManager : MonoBehaviour { public GameObject Player; }

public class ScoloManager : MonoBehaviour
{
    public int Count = 2;

    public void Start() => SpawnScolo(Count);

    public void SpawnScolo(int count)
    {
        var player = FindObjectOfType<GeneralManager>().Player;
        for (int i = 0; i < count; i++)
        {
            var scolo = new GameObject("Scolo");
            scolo.transform.position = transform.position + new Vector3(i, 0, 0);
            var enemy = scolo.AddComponent<EnemyAI>();
            enemy.MainPlayer = player;
            enemy.brain = scolo.AddComponent<AIBrain>();
            enemy.brain.Settings.Detection.Targets.Add(player);
        }
    }
}

public class EnemyAI : MonoBehaviour
{
    public bool IsDead;
    public bool CantReachDestination;
    public GameObject MainPlayer;
    public AIBrain brain;

    // The game's own AI tick: head for the player unless the destination can't be reached.
    public void Update()
    {
        if (!CantReachDestination)
            brain.Settings.Movement.MoveTo(MainPlayer.transform.position, false, false, 0);
    }
}

namespace UltimateSurvival
{
    public class AIBrain : MonoBehaviour { public AISettings Settings = new(); }

    public class AISettings
    {
        public AIDetection Detection = new();
        public AIMovement Movement = new();
    }

    public class AIDetection
    {
        public float m_TargetSearchDelay;
        public List<GameObject> Targets = new();
        public GameObject GetRandomTarget() => Targets[Random.Shared.Next(Targets.Count)];
    }

    public class AIMovement
    {
        public Vector3 Destination;
        public void MoveTo(Vector3 position, bool run, bool force, float stoppingDistance) => Destination = position;
    }
}

namespace UltimateSurvival.Building { public class BuildingPiece : MonoBehaviour { } }
