/*
 * Checks the registered battles: which encounters each region gains and in what order, the Feline
 * tribe, the difficulty ranges, and the per-turn card blueprints. It also checks how a region
 * picks a blueprint for a battle node: added battles whose range misses the node's difficulty are
 * never picked, but the region's built-in battles still are. Regions are looked up by name from
 * the loaded RegionProgression, so every assertion reads shared game data.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using GALROVIA.Battle;
using GALROVIA.Tribes;
using InscryptionAPI.Card;
using Xunit;

namespace Tests
{
    public class BattleTests : GameTest
    {
        public BattleTests(LoadedGame game) : base(game) { }

        private static RegionData Region(string name) => RegionProgression.Instance.regions.Single(r => r.name == name);

        /// <summary>
        /// Keeps only encounters whose names start with VELRILIN, in the region's list order, so
        /// the built-in encounters stay out of the order checks.
        /// </summary>
        private static IEnumerable<string> Added(string region) => Region(region).encounters.Select(e => e.name).Where(n => n.StartsWith("VELRILIN"));

        [Fact]
        public void ElevenBattlesJoinTheirRegionsWithTribesTurnsAndDifficulty()
        {
            Assert.Equal(new[] { "VELRILIN_WOLF_PACK", "VELRILIN_MAGIC", "VELRILIN_CAT", "VELRILIN_MOSQUITO" }, Added("Forest"));
            Assert.Equal(new[] { "VELRILIN_SWARM_CRISIS", "VELRILIN_BONE_CRISIS", "VELRILIN_ATTACK", "VELRILIN_MOSQUITO", "VELRILIN_CRAB" }, Added("Wetlands"));
            Assert.Equal(new[] { "VELRILIN_HoovedPack", "VELRILIN_SNAKE", "VELRILIN_BIRD", "VELRILIN_MOSQUITO" }, Added("Alpine"));

            Assert.Equal("Feline", TribeManager.NewTribes.Single(t => t.tribe == TribesAPI.Feline).name);
            Assert.Equal(new[] { TribesAPI.Feline }, BattleAPI.Cat.dominantTribes);
            Assert.Equal((1, 20), (BattleAPI.Cat.minDifficulty, BattleAPI.Cat.maxDifficulty));
            // The first turn lists each card with its difficulty range; at difficulty 2, for
            // example, only GALROVIA_WARG (1–20) and Rabbit (1–3) cover the value, and WolfCub
            // (4–12) and Wolf (13–20) do not.
            Assert.Equal(new[] { ("GALROVIA_WARG", 1, 20), ("Rabbit", 1, 3), ("WolfCub", 4, 12), ("Wolf", 13, 20) },
                BattleAPI.WolfPack.turns[0].Select(b => (b.cardName, b.minDifficulty, b.maxDifficulty)));
            // Card counts for each of the six turns; the third turn has no cards at all.
            Assert.Equal(new[] { 2, 1, 0, 1, 1, 1 }, BattleAPI.BoneCrisis.turns.Select(t => t.Count));
        }

        [Fact]
        public void ABattleOutsideTheNodesDifficultyIsSwappedButABuiltInOneIsKept()
        {
            RegionData forest = Region("Forest");
            // Forty node ids at difficulty 2 give the picker enough variety that Cat (range 1–20)
            // and the built-in Forest_Battle both turn up, while Magic and Mosquito must never
            // appear.
            List<EncounterBlueprintData> picks = Enumerable.Range(0, 40)
                .Select(id => forest.GetBlueprintForNode(new CardBattleNodeData { id = id, difficulty = 2 })).ToList();

            Assert.DoesNotContain(BattleAPI.Magic, picks);
            Assert.DoesNotContain(BattleAPI.Mosquito, picks);
            Assert.Contains(BattleAPI.Cat, picks);
            Assert.Contains(forest.encounters.Single(e => e.name == "Forest_Battle"), picks);
        }
    }
}
