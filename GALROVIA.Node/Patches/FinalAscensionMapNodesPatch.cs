/*
 * Adds three extra nodes, a Fungal Stitch node, a duplicate-merge node and a copy-card node, to
 * the final ascension maps. After GenerateMap returns, the postfix finds the boss row and places
 * the new nodes in the row just before it. It re-spaces that whole row across the map and links
 * every node of the row before into each new node. Each new node is then linked into every
 * boss-row node, and the new nodes are inserted into the map's node list. If any check fails, the
 * map is left unchanged.
 */
using System;
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;
using DiskCardGame;

namespace GALROVIA.Patches
{
    [HarmonyPatch(typeof(MapGenerator), nameof(MapGenerator.GenerateMap))]
    public static class FinalAscensionMapNodesPatch
    {
        [HarmonyPostfix]
        public static void Postfix(
            RegionData region,
            int gridWidth,
            int gridLength,
            PredefinedNodes predefinedNodes,
            ref MapData __result
        )
        {
            if (!SaveFile.IsAscension)
                return;

            if (region == null || __result == null)
                return;

            RegionProgression regionProgression = RegionProgression.Instance;
            if (regionProgression == null)
                return;

            // Only the ascension final region and the final boss region get the extra nodes.
            if (region != regionProgression.ascensionFinalRegion && region != regionProgression.ascensionFinalBossRegion)
                return;

            MapData mapData = __result;

            if (mapData.nodeData == null || mapData.nodeData.Count < 2)
                return;

            if (gridWidth <= 0 || gridLength <= 0 || mapData.mapLength <= 0f)
                return;

            // The boss row is taken to be the highest gridY among all nodes.
            int bossY = int.MinValue;

            foreach (NodeData node in mapData.nodeData)
            {
                if (node.gridY > bossY)
                    bossY = node.gridY;
            }

            int targetY = bossY - 1;

            if (targetY < 1)
                return;

            var previousNodes = mapData.nodeData.FindAll(n => n.gridY == targetY - 1);
            var bossNodes = mapData.nodeData.FindAll(n => n.gridY == bossY);

            if (previousNodes.Count == 0 || bossNodes.Count == 0)
                return;

            // Null lists become empty ones so the linking loops below can add to them.
            foreach (NodeData node in mapData.nodeData)
            {
                if (node.connectedNodes == null)
                    node.connectedNodes = new List<NodeData>();
            }

            if (global::GALROVIA.Node.FungalStitchNode.Node == null)
                return;

            List<NodeData> newNodes =
                new List<NodeData>
                {
                    new InscryptionAPI.Nodes.CustomSpecialNodeData(
                        global::GALROVIA.Node.FungalStitchNode.Node
                    ),

                    new DuplicateMergeNodeData(),
                    new CopyCardNodeData()
                };

            // New ids start one above the largest existing id; with ids 0 through 24, the three
            // nodes get 25, 26 and 27.
            int nextId = 0;

            foreach (NodeData node in mapData.nodeData)
            {
                if (node.id >= nextId)
                    nextId = node.id + 1;
            }

            foreach (NodeData node in newNodes)
            {
                node.id = nextId++;
                node.gridY = targetY;

                if (node.connectedNodes == null)
                    node.connectedNodes = new List<NodeData>();
            }

            // The row's existing and new nodes are ordered by gridX, and each gridX is then
            // rewritten to its sorted index.
            List<NodeData> allTargetNodes =
                mapData.nodeData.FindAll(n => n.gridY == targetY);

            allTargetNodes.AddRange(newNodes);

            allTargetNodes.Sort(
                delegate (NodeData a, NodeData b)
                {
                    return a.gridX.CompareTo(b.gridX);
                }
            );

            float yStep = mapData.mapLength / gridLength;

            const float EDGE_PADDING = 0.10f;

            float minX = EDGE_PADDING;
            float maxX = 1f - EDGE_PADDING;

            // Nodes are spread evenly between 0.1 and 0.9: five nodes land at 0.1, 0.3, 0.5, 0.7
            // and 0.9, and a lone node sits at 0.5.
            for (int i = 0; i < allTargetNodes.Count; i++)
            {
                NodeData node = allTargetNodes[i];

                node.gridX = i;

                float finalX;

                if (allTargetNodes.Count <= 1)
                {
                    finalX = 0.5f;
                }
                else
                {
                    finalX = Mathf.Lerp(
                        minX,
                        maxX,
                        i / (float)(allTargetNodes.Count - 1)
                    );
                }

                // Height grows with the row: with mapLength 10 and gridLength 20 the step is 0.5,
                // so row 18 sits at 0.4 + 9 = 9.4.
                float finalY = 0.40f + (node.gridY * yStep);

                // A jitter of up to ±0.005 is added, then clamped back inside the padding.
                float wiggleX = UnityEngine.Random.Range(-0.005f, 0.005f);

                node.position = new UnityEngine.Vector2(
                    Mathf.Clamp(finalX + wiggleX, minX, maxX),
                    Mathf.Max(0.025f, finalY)
                );
            }

            // Existing links stay; the new nodes only gain incoming links from the row before and
            // outgoing links to the boss row.
            foreach (NodeData previous in previousNodes)
            {
                foreach (NodeData node in newNodes)
                {
                    if (!previous.connectedNodes.Contains(node))
                        previous.connectedNodes.Add(node);
                }
            }

            foreach (NodeData node in newNodes)
            {
                foreach (NodeData boss in bossNodes)
                {
                    if (!node.connectedNodes.Contains(boss))
                        node.connectedNodes.Add(boss);
                }
            }

            // Count is at least 2 here, so the new nodes go just before the list's last entry;
            // with 20 entries they take indexes 19 to 21, and the old last entry moves to 22.
            int insertIndex =
                Mathf.Max(0, mapData.nodeData.Count - 1);

            insertIndex =
                Mathf.Min(insertIndex, mapData.nodeData.Count);

            mapData.nodeData.InsertRange(
                insertIndex,
                newNodes
            );
        }
    }
}
