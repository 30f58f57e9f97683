// Stand-in for the card game's regions and their battles: a region holds the battles (encounter
// blueprints) its map can offer and picks one for a battle node; the seeded random the game draws
// from; the region order of a run, with the Ascension final regions.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    /// <summary>One card of a battle's turn, played only when the node's difficulty lies in its range.</summary>
    public class CardBlueprint
    {
        public string cardName;
        public int minDifficulty;
        public int maxDifficulty;
    }

    public class EncounterBlueprintData : ScriptableObject
    {
        public int minDifficulty;
        public int maxDifficulty;
        public List<Tribe> dominantTribes = new List<Tribe>();
        public List<List<CardBlueprint>> turns = new List<List<CardBlueprint>>();

        /// <summary>The battle can be played when every card its turns name exists.</summary>
        public bool PrerequisitesMet()
            => turns.All(t => t.All(b => CardLoader.AllData.Any(c => c.name == b.cardName)));
    }

    public class RegionData : ScriptableObject
    {
        public List<EncounterBlueprintData> encounters = new List<EncounterBlueprintData>();

        /// <summary>Picks the battle for a node by the save's seed and the node, among those whose prerequisites
        /// are met; the node's difficulty does not narrow the choice.</summary>
        public EncounterBlueprintData GetBlueprintForNode(CardBattleNodeData node)
        {
            List<EncounterBlueprintData> possible = encounters.Where(e => e != null && e.PrerequisitesMet()).ToList();
            return possible.Count == 0 ? null : possible[SeededRandom.Range(0, possible.Count, SaveManager.SaveFile.GetCurrentRandomSeed() + node.id)];
        }
    }

    public static class SeededRandom
    {
        /// <summary>Integer range for a seed: max is exclusive.</summary>
        public static int Range(int min, int max, int seed) => max <= min ? min : new System.Random(seed).Next(min, max);

        public static float Value(int seed) => (float)new System.Random(seed).NextDouble();
    }

    /// <summary>The regions a run passes through, each with one battle of its own.</summary>
    public class RegionProgression : ScriptableObject
    {
        private static RegionProgression instance;

        public static RegionProgression Instance => instance ??= new RegionProgression
        {
            regions = new List<RegionData> { Region("Forest", 6, "Wolf", "Squirrel"), Region("Wetlands", 1, "Skink"), Region("Alpine", 1, "Elk") },
            ascensionFinalRegion = Region("AscensionFinal", 1, "Mole"),
            ascensionFinalBossRegion = Region("AscensionFinalBoss", 1, "Mole")
        };

        public List<RegionData> regions;
        public RegionData ascensionFinalRegion;
        public RegionData ascensionFinalBossRegion;

        private static RegionData Region(string name, int minDifficulty, params string[] cards)
        {
            var battle = CreateInstance<EncounterBlueprintData>();
            battle.name = name + "_Battle";
            battle.minDifficulty = minDifficulty;
            battle.maxDifficulty = 20;
            battle.turns.Add(cards.Select(c => new CardBlueprint { cardName = c, minDifficulty = 0, maxDifficulty = 20 }).ToList());
            var region = CreateInstance<RegionData>();
            region.name = name;
            region.encounters.Add(battle);
            return region;
        }
    }
}
