/*
 * Applies Harmony patches once BepInEx loads the plugin. One adds an extra spawn after the Scolo
 * manager starts. The other is a prefix on each enemy's Update that makes the enemy flee any
 * placed building piece whose name contains SCOLO_TROPHY while the player is near that piece. A
 * flees flag for each enemy and trophy pair gives three nested squared-distance bands hysteresis:
 * the inner band starts a flee and skips the original Update, and the outer bands only continue
 * it.
 */
using BepInEx;
using BepInEx.Logging;
using UnityEngine;
using HarmonyLib;
using System;
using System.Collections.Generic;
using UltimateSurvival;
using UltimateSurvival.Building;
using UnityEngine.AI;

namespace StarsandScarecrow
{
    [BepInPlugin(PluginInfo.PLUGIN_GUID, PluginInfo.PLUGIN_NAME, PluginInfo.PLUGIN_VERSION)]
    public class StarsandScarecrow : BaseUnityPlugin
	{
        public static ManualLogSource Logger;
        public static GeneralManager gm;
        /// <summary>
        /// Patches every Harmony-attributed method declared in this class.
        /// </summary>
        private void Awake()
        {
            Logger = new ManualLogSource("Scarecrow");
            BepInEx.Logging.Logger.Sources.Add(Logger);

            Logger.LogInfo("Starsand Scarecrow Mod Loading");
            Harmony.CreateAndPatchAll(typeof(StarsandScarecrow));
        }

        /// <summary>
        /// Keyed by (enemy instance ID, trophy instance ID); leaving the bands sets an entry to
        /// false, and entries are never removed.
        /// </summary>
        public static Dictionary<(int, int), bool> flees = new Dictionary<(int, int), bool>();

        [HarmonyPostfix]
        [HarmonyPatch(typeof(ScoloManager), "Start")]
        public static void Start(ref ScoloManager __instance)
        {
                __instance.SpawnScolo(2);
        }

        [HarmonyPrefix]
        [HarmonyPatch(typeof(EnemyAI), "Update")]
        public static bool Update(ref EnemyAI __instance)
        {
            // Returning false from a prefix skips the original Update, so dead enemies get no AI
            // update at all.
            if (__instance.IsDead)
                return false;

            if (gm == null)
                gm = UnityEngine.Object.FindObjectOfType<GeneralManager>();

            // Every trophy is checked for each enemy every frame, and the first one that triggers
            // the inner band ends the loop.
            foreach(var piece in UnityEngine.Object.FindObjectsOfType<BuildingPiece>())
            {
                
                if (piece.name.Contains("SCOLO_TROPHY"))
                {
                    var distToPart = (piece.transform.position - __instance.transform.position).sqrMagnitude;
                    var distToPlayer = (__instance.MainPlayer.transform.position - piece.transform.position).sqrMagnitude;
                    var index = (__instance.GetInstanceID(), piece.GetInstanceID());

                    // Both values are squared distances: 15000 is about 122.5 units from the
                    // trophy, and 2000 is about 44.7 units between the trophy and the player.
                    if (distToPart < 15000 && distToPlayer < 2000)
                    {
                        Vector3 awayPosition = __instance.brain.transform.position;
                        Vector3 targetPosition = __instance.brain.Settings.Detection.GetRandomTarget().transform.position;
                        Vector3 difference = awayPosition - targetPosition;

                        // Reflects the target through the enemy: a brain at (10,0,0) and a target
                        // at (4,0,0) give (6,0,0)+(10,0,0) = (16,0,0), on the side opposite the
                        // target.
                        difference += __instance.brain.transform.position;

                        __instance.brain.Settings.Detection.m_TargetSearchDelay = 10;
                        __instance.brain.Settings.Movement.MoveTo(difference, true, true, 100);

                        // Marks the enemy as fleeing this trophy so the wider bands below keep it running
                        // after it leaves the inner band.
                        if (flees.ContainsKey(index))
                            flees[index] = true;
                        else
                            flees.Add(index, true);
                        // Skipping the original Update keeps the AI from replacing the flee move
                        // this frame.
                        return false;
                    }

                    // Only enemies already fleeing this trophy are affected, so an enemy first met
                    // in this band does not start fleeing.
                    if (distToPart < 15500 && distToPlayer < 2000 && flees.ContainsKey(index) && flees[index])
                    {
                        __instance.CantReachDestination = true;
                    }
                    // This band contains the 15500 one, so a flagged enemy keeps getting flee
                    // moves out to about 126.5 units, but the original Update is not skipped.
                    if (distToPart < 16000 && distToPlayer < 2000 && flees.ContainsKey(index) && flees[index])
                    {
                        Vector3 awayPosition = __instance.brain.transform.position;
                        Vector3 targetPosition = __instance.brain.Settings.Detection.GetRandomTarget().transform.position;
                        Vector3 difference = awayPosition - targetPosition;

                        difference += __instance.brain.transform.position;

                        __instance.brain.Settings.Detection.m_TargetSearchDelay = 10;
                        __instance.brain.Settings.Movement.MoveTo(difference, true, true, 100);
                    }
                    else
                    {
                        // Outside this trophy's bands, or never fleeing it, the flag is cleared and the
                        // original Update runs.
                        if (flees.ContainsKey(index))
                            flees[index] = false;
                        else
                            flees.Add(index, false);
                    }
                }
            }

            return true;
        }

    }
}
