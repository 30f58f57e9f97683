/*
 * Swaps some of the nodes the map generator creates for a Fungal Stitch node. After each node is
 * built, the postfix checks the run's region tier, the row, a cap of three per map and the node's
 * type. On a 5% roll it then puts a new custom node in that node's place, keeping the same grid
 * spot and id. The count behind the cap lives in FungalStitchSpawnState, which
 * FungalStitchMapResetPatch zeroes before each map's nodes are generated.
 */
using HarmonyLib;
using DiskCardGame;
using InscryptionAPI.Nodes;
using System.Collections.Generic;
using UnityEngine;
using GALROVIA.Node;

namespace GALROVIA.Node
{
    [HarmonyPatch(typeof(MapGenerator), "CreateNode")]
    public static class FungalStitchCreateNodePatch
    {
        [HarmonyPostfix]
        public static void Postfix(
            int x,
            int y,
            List<NodeData> nodesInRow,
            List<NodeData> previousNodes,
            int mapLength,
            ref NodeData __result
        )
        {
            // Node stays null until FungalStitchNode.Register has run.
            if (FungalStitchNode.Node == null)
                return;

            var run = RunState.Run;
            if (run == null)
                return;

            if (run.regionTier < 1 || run.regionTier > 3)
                return;

            // Only rows strictly between 4 and mapLength - 1 qualify; with mapLength 12 that is
            // rows 5 through 10.
            if (y <= 4)
                return;

            if (y >= mapLength - 1)
                return;

            if (FungalStitchSpawnState.SpawnedCount >= 3)
                return;

            if (__result == null)
                return;

            if (!CanReplaceNode(__result))
                return;

            // Random.value lies in [0, 1], so an eligible node is replaced about one time in
            // twenty.
            if (Random.value >= 0.05f)
                return;

            var fungalStitchNode = new CustomSpecialNodeData(FungalStitchNode.Node);

            fungalStitchNode.gridX = x;
            fungalStitchNode.gridY = y;
            // Copying the coordinates and id lets the new node stand where the replaced one stood.
            fungalStitchNode.id = __result.id;

            __result = fungalStitchNode;
            FungalStitchSpawnState.SpawnedCount++;
        }

        /// <summary>
        /// Battle types are refused first; after that only the listed event types pass, so every
        /// other type, custom ones included, is left alone.
        /// </summary>
        private static bool CanReplaceNode(NodeData node)
        {
            if (node is CardBattleNodeData)
                return false;

            if (node is TotemBattleNodeData)
                return false;

            if (node is BossBattleNodeData)
                return false;

            return node is CardChoicesNodeData
                || node is CardMergeNodeData
                || node is GainConsumablesNodeData
                || node is BuildTotemNodeData
                || node is DuplicateMergeNodeData
                || node is CardRemoveNodeData
                || node is CardStatBoostNodeData
                || node is CopyCardNodeData
                || node is BuyPeltsNodeData
                || node is TradePeltsNodeData
                || node is DeckTrialNodeData
                || node is BoulderChoiceNodeData;
        }
    }
}
