/*
 * After the game's RegionData.GetBlueprintForNode picks a blueprint, this postfix checks whether
 * the pick is a VELRILIN encounter. It then checks whether the node's difficulty lies outside that
 * encounter's range. Only when both hold does it build a pool from the region's encounters and
 * swap in a seeded random choice.
 */
using DiskCardGame;
using HarmonyLib;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.Patches
{
    // 先显式声明我们要 patch 的目标方法：
    // DiskCardGame.RegionData.GetBlueprintForNode(CardBattleNodeData node)
    [HarmonyPatch(typeof(DiskCardGame.RegionData), "GetBlueprintForNode")]
    public static class EncounterDifficultyPatch
    {
        [HarmonyPostfix]
        public static void Postfix(CardBattleNodeData node, ref EncounterBlueprintData __result, RegionData __instance)
        {
            if (__result != null && node != null && __instance != null)
            {
                int currentNodeDifficulty = node.difficulty;
                int globalDifficulty = RunState.Run.DifficultyModifier;

                // 只有当我们的遭遇战不适合当前节点时才重新选择
                if (__result.name.StartsWith("VELRILIN"))
                {
                    // For example, a Wetlands node at difficulty 3 drawing BoneCrisis (6–20) gets
                    // a pool of built-ins plus SwarmCrisis and Crab. Attack (6–20) and Mosquito
                    // (8–20) are left out.
                    if (currentNodeDifficulty < __result.minDifficulty || currentNodeDifficulty > __result.maxDifficulty)
                    {
                        var validBlueprints = new List<EncounterBlueprintData>();
                        foreach (var blueprint in __instance.encounters)
                        {
                            if (blueprint == null) continue;
                            // Built-in encounters enter the pool without any prerequisite or
                            // difficulty check.
                            if (!blueprint.name.StartsWith("VELRILIN"))
                            {
                                validBlueprints.Add(blueprint);
                                continue;
                            }

                            if (!blueprint.PrerequisitesMet()) continue;
                            if (currentNodeDifficulty >= blueprint.minDifficulty && currentNodeDifficulty <= blueprint.maxDifficulty)
                            {
                                validBlueprints.Add(blueprint);
                            }
                        }

                        // An empty pool leaves the out-of-range pick in place.
                        if (validBlueprints.Count > 0)
                        {
                            __result = validBlueprints[SeededRandom.Range(0, validBlueprints.Count, SaveManager.SaveFile.GetCurrentRandomSeed())];
                        }
                    }
                }
            }
        }
    }
}
