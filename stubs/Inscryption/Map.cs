// Stand-in for the card game's map: the node types, the map generator (a start node, then rows that
// alternate battles and events, then the boss), the step that enters an event node, the map on the
// table with the player's marker, and the game's flow between the map and the nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public class NodeData
    {
        public int id;
        public int gridX;
        public int gridY;
        public Vector2 position;
        public List<NodeData> connectedNodes = new List<NodeData>();

        /// <summary>A condition a node type sets on where the map may place it.</summary>
        public abstract class SelectionCondition { }

        public class WithinRegionIndexRange : SelectionCondition
        {
            public WithinRegionIndexRange(int minIndex, int maxIndex) { }
        }
    }

    public class CardBattleNodeData : NodeData
    {
        public int difficulty;
    }

    public class TotemBattleNodeData : CardBattleNodeData { }
    public class BossBattleNodeData : CardBattleNodeData { }

    public class SpecialNodeData : NodeData { }
    public class CardChoicesNodeData : SpecialNodeData { }
    public class CardMergeNodeData : SpecialNodeData { }
    public class GainConsumablesNodeData : SpecialNodeData { }
    public class BuildTotemNodeData : SpecialNodeData { }
    public class DuplicateMergeNodeData : SpecialNodeData { }
    public class CardRemoveNodeData : SpecialNodeData { }
    public class CardStatBoostNodeData : SpecialNodeData { }
    public class CopyCardNodeData : SpecialNodeData { }
    public class BuyPeltsNodeData : SpecialNodeData { }
    public class TradePeltsNodeData : SpecialNodeData { }
    public class DeckTrialNodeData : SpecialNodeData { }
    public class BoulderChoiceNodeData : SpecialNodeData { }

    public class PredefinedNodes : ScriptableObject { }

    public class MapData
    {
        public List<NodeData> nodeData = new List<NodeData>();
        public float mapLength;
    }

    public static class MapGenerator
    {
        private const float RowLength = 0.25f;

        private static readonly Type[] EventTypes =
        {
            typeof(CardChoicesNodeData), typeof(CardMergeNodeData), typeof(GainConsumablesNodeData), typeof(BuildTotemNodeData),
            typeof(DuplicateMergeNodeData), typeof(CardRemoveNodeData), typeof(CardStatBoostNodeData), typeof(CopyCardNodeData),
            typeof(BuyPeltsNodeData), typeof(TradePeltsNodeData), typeof(DeckTrialNodeData), typeof(BoulderChoiceNodeData)
        };

        private static int nextId;

        public static MapData GenerateMap(RegionData region, int gridWidth, int gridLength, PredefinedNodes predefinedNodes)
            => new MapData { nodeData = GenerateNodes(gridWidth, gridLength), mapLength = gridLength * RowLength };

        /// <summary>Each row holds 1 to gridWidth nodes (the first and last one); every node links to each node of the next row.</summary>
        private static List<NodeData> GenerateNodes(int gridWidth, int gridLength)
        {
            nextId = 0;
            var nodes = new List<NodeData>();
            var previousNodes = new List<NodeData>();
            for (int y = 0; y < gridLength; y++)
            {
                int count = y == 0 || y == gridLength - 1 ? 1 : UnityEngine.Random.Range(1, gridWidth + 1);
                var row = new List<NodeData>();
                for (int x = 0; x < count; x++)
                {
                    NodeData node = CreateNode(x, y, row, previousNodes, gridLength);
                    node.position = new Vector2((x + 1f) / (count + 1), 0.4f + y * RowLength);
                    row.Add(node);
                }
                foreach (NodeData previous in previousNodes) previous.connectedNodes.AddRange(row);
                nodes.AddRange(row);
                previousNodes = row;
            }
            return nodes;
        }

        /// <summary>Odd rows are battles, harder by region tier and row; even rows are events, no two alike in a row.</summary>
        private static NodeData CreateNode(int x, int y, List<NodeData> nodesInRow, List<NodeData> previousNodes, int mapLength)
        {
            NodeData node;
            if (y == 0) node = new NodeData();
            else if (y == mapLength - 1) node = new BossBattleNodeData();
            else if (y % 2 == 1) node = new CardBattleNodeData { difficulty = RunState.Run.regionTier * 6 + y / 2 + RunState.Run.DifficultyModifier };
            else node = ChooseSpecialNodeFromPossibilities(EventTypes.Where(t => !nodesInRow.Any(n => n.GetType() == t)).Select(t => (NodeData)Activator.CreateInstance(t)).ToList());
            node.id = nextId++;
            node.gridX = x;
            node.gridY = y;
            return node;
        }

        private static NodeData ChooseSpecialNodeFromPossibilities(List<NodeData> possibilities)
            => possibilities[UnityEngine.Random.Range(0, possibilities.Count)];
    }

    /// <summary>Runs the special nodes of the map.</summary>
    public class SpecialNodeHandler : Singleton<SpecialNodeHandler>
    {
        /// <summary>Entering a special node runs its sequencer: the backpack or the campfire.</summary>
        public IEnumerator StartSpecialNodeSequence(SpecialNodeData nodeData)
        {
            switch (nodeData)
            {
                case GainConsumablesNodeData consumables:
                    yield return Singleton<GainConsumablesSequencer>.Instance.ReplenishConsumables(consumables);
                    break;
                case CardStatBoostNodeData _:
                    yield return Singleton<CardStatBoostSequencer>.Instance.StatBoostSequence();
                    break;
            }
        }
    }

    /// <summary>The map on the table: it unrolls, then the player's marker shows on it.</summary>
    public class GameMap : Singleton<GameMap>
    {
        public bool FullyUnrolled { get; private set; }

        public IEnumerator ShowMapSequence(float unrollSpeed = 1f)
        {
            FullyUnrolled = false;
            yield return UnrollingSequence(unrollSpeed);
            PlayerMarker.Instance.Show();
            FullyUnrolled = true;
        }

        private IEnumerator UnrollingSequence(float unrollSpeed)
        {
            yield return new WaitForSeconds(1f / unrollSpeed);
        }
    }

    public class PlayerMarker : Singleton<PlayerMarker>
    {
        public bool Shown { get; private set; }

        public void Show() => Shown = true;
    }

    public enum GameState { Map }

    /// <summary>Moves the game between the map, battles and special nodes.</summary>
    public class GameFlowManager : Singleton<GameFlowManager>
    {
        public bool Transitioning { get; private set; }

        /// <summary>Nothing here changes with the game state.</summary>
        public void TransitionToGameState(GameState gameState, NodeData triggeringNodeData = null) { }
    }
}
