// Stand-in for the card game's map: the generator that lays out a region's nodes (battles and
// special nodes), the map on the table with the player's marker, and the game's flow between
// the map and the nodes.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public class RegionData : ScriptableObject { }

    public class NodeData { }

    public class CardBattleNodeData : NodeData { }

    public class SpecialNodeData : NodeData { }

    public class BuildTotemNodeData : SpecialNodeData { }

    public class GainConsumablesNodeData : SpecialNodeData { }

    public class CardStatBoostNodeData : SpecialNodeData { }

    public class MapData
    {
        public List<NodeData> nodeData = new List<NodeData>();
    }

    /// <summary>Lays out a map: rows of up to gridWidth nodes, battle rows and special rows in turn.</summary>
    public static class MapGenerator
    {
        public static MapData GenerateMap(RegionData region, int gridWidth, int gridLength)
        {
            var map = new MapData();
            for (int y = 0; y < gridLength; y++)
            {
                int nodesInRow = Random.Range(1, gridWidth + 1);
                for (int x = 0; x < nodesInRow; x++)
                    map.nodeData.Add(y % 2 == 0 ? new CardBattleNodeData() : ChooseSpecialNodeFromPossibilities(SpecialNodes()));
            }
            return map;
        }

        private static List<NodeData> SpecialNodes() => new List<NodeData> { new BuildTotemNodeData(), new GainConsumablesNodeData(), new CardStatBoostNodeData() };

        private static NodeData ChooseSpecialNodeFromPossibilities(List<NodeData> possibilities) => possibilities[Random.Range(0, possibilities.Count)];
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

    public enum GameState { Map }

    /// <summary>Moves the game between the map, battles and special nodes.</summary>
    public class GameFlowManager : Singleton<GameFlowManager>
    {
        public GameState CurrentGameState { get; private set; }
        public bool Transitioning { get; private set; }

        public void TransitionToGameState(GameState gameState, NodeData triggeringNodeData = null) => CurrentGameState = gameState;
    }

    /// <summary>The game's seeded random: the same seed gives the same value.</summary>
    public static class SeededRandom
    {
        public static int Range(int min, int max, int seed) => max <= min ? min : new System.Random(seed).Next(min, max);

        public static float Value(int seed) => (float)new System.Random(seed).NextDouble();
    }
}
