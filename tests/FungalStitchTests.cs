/*
 * Tests for the Fungal Stitch special node and the map generation that places it. EnterClicking
 * fills the run's deck, starts the node sequence and steps frames by hand, clicking each newly
 * selectable card once until the game idles. The recorded picks show which cards gave the stats,
 * cost and sigils, plus the spores card handed over. The map tests generate maps for chosen region
 * tiers and regions, then check node types, rows, links and ids.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using GALROVIA.Node;
using InscryptionAPI.Nodes;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FungalStitchTests : GameTest
    {
        public FungalStitchTests(LoadedGame game) : base(game) { }

        /// <summary>
        /// Seven distinct cards, enough for the node; the under-six test reuses two of them to
        /// bring the distinct count down to five.
        /// </summary>
        private static readonly string[] Cards = { "Wolf", "Adder", "Alpha", "Bull", "Raven", "Mole", "Elk" };

        /// <summary>Enters the node and clicks each card as it is shown; returns the last card clicked in each
        /// round (the pick) and then the card handed over.</summary>
        private static List<CardInfo> EnterClicking(IEnumerable<string> deck)
        {
            foreach (string name in deck) RunState.Run.playerDeck.AddCard(Info(name));
            var picks = new List<CardInfo>();
            // HashSet.Add returns false for a card already clicked, so a card still shown on later
            // frames is not selected again.
            var clicked = new HashSet<SelectableCard>();
            Singleton<GlobalTriggerHandler>.Instance.StartCoroutine(
                Singleton<SpecialNodeHandler>.Instance.StartSpecialNodeSequence(new CustomSpecialNodeData(FungalStitchNode.Node)));
            // Frames are stepped one at a time instead of through Run, so clicks can happen
            // between frames. The cap ends a node that never idles, and the Idle assertion below
            // then fails.
            for (int frame = 0; frame < 100000 && !Frames.Idle; frame++)
            {
                List<SelectableCard> hand = Hand.OfType<SelectableCard>().ToList();
                foreach (SelectableCard card in hand.Where(c => c.OnCardSelected != null && clicked.Add(c)))
                {
                    // A hand of one card starts a new entry; otherwise the click overwrites the
                    // latest entry, so each entry keeps the last card clicked in its round. The
                    // single spores card shown at the end becomes the fourth entry.
                    if (hand.Count == 1) picks.Add(card.Info); else picks[^1] = card.Info;
                    card.OnCardSelected(card);
                }
                Frames.Step();
            }
            Assert.True(Frames.Idle);
            Assert.Empty(Frames.Errors);
            return picks;
        }

        [Fact]
        public void ThreePicksBecomeStitchedSporesWithTheirStatsCostAndSigils()
        {
            Assert.All(FungalStitchNode.Node.nodeAnimation, Assert.NotNull);

            List<CardInfo> shown = EnterClicking(Cards);

            // Three picks plus the spores card make four entries. The deck goes from 7 cards,
            // minus the 3 picks, plus the spores card, to 5.
            Assert.Equal(4, shown.Count);
            (CardInfo stats, CardInfo cost, CardInfo sigils, CardInfo spores) = (shown[0], shown[1], shown[2], shown[3]);
            Assert.Equal(5, Deck.Count);
            Assert.Empty(Deck.Intersect(new[] { stats, cost, sigils }));
            Assert.Equal("GALROVIA_STITCHED_SPORES", Deck.Last().name);
            Assert.Equal((stats.Attack, stats.Health), (spores.Attack, spores.Health));
            Assert.Equal((cost.BloodCost, cost.BonesCost), (spores.BloodCost, spores.BonesCost));
            Assert.Equal(sigils.Abilities, spores.Abilities);

            // A second visit adds seven more cards to the same deck and must append a new spores
            // card, while the first keeps its stats and cost.
            CardInfo first = Deck.Last();
            EnterClicking(Cards);
            Assert.NotSame(first, Deck.Last());
            Assert.Equal((stats.Attack, stats.Health, cost.BloodCost), (first.Attack, first.Health, first.BloodCost));
        }

        [Fact]
        public void UnderSixDistinctCardsItExplainsAndLeavesTheDeckAlone()
        {
            // Seven cards but only five distinct names, one short of what the node needs.
            EnterClicking(Cards.Take(5).Concat(Cards.Take(2)));

            Assert.Contains("Not enough! We need more!", Shown);
            Assert.Equal(Cards.Take(5).Concat(Cards.Take(2)), Deck.Select(c => c.name));
        }

        [Fact]
        public void EventsPastRowFourMayBecomeFungalStitchAtMostThreePerMap()
        {
            // The two maps are generated for the same tier, and each must hold exactly three
            // stitch nodes, all on even rows past row 4. Odd rows below 99 must stay card battles.
            RunState.Run.regionTier = 1;
            foreach (int map in new[] { 1, 2 })
            {
                List<NodeData> nodes = MapGenerator.GenerateMap(null, 4, 100, null).nodeData;

                List<CustomSpecialNodeData> stitches = nodes.OfType<CustomSpecialNodeData>().ToList();
                Assert.Equal(3, stitches.Count);
                Assert.All(stitches, n => Assert.True(n.gridY > 4 && n.gridY % 2 == 0));
                Assert.All(nodes.Where(n => n.gridY % 2 == 1 && n.gridY < 99), n => Assert.IsType<CardBattleNodeData>(n));
            }

            RunState.Run.regionTier = 0;
            // Tier 0 yields no stitch node.
            Assert.Empty(MapGenerator.GenerateMap(null, 4, 100, null).nodeData.OfType<CustomSpecialNodeData>());
        }

        [Fact]
        public void TheAscensionFinalRegionGetsThreeEventsLinkedBeforeTheBoss()
        {
            // NewRun with an empty deck gives the Ascension save a current run before the final
            // region is generated.
            AscensionSaveData.Data.NewRun(new List<CardInfo>());

            List<NodeData> nodes = MapGenerator.GenerateMap(RegionProgression.Instance.ascensionFinalRegion, 3, 9, null).nodeData;

            NodeData boss = nodes.Single(n => n is BossBattleNodeData);
            List<NodeData> row = nodes.Where(n => n.gridY == boss.gridY - 1).ToList();
            // The row before the boss holds exactly one stitch, one duplicate merge and one copy
            // card node, and Single fails on none or on two. Each of them links only to the boss.
            var added = new NodeData[] { row.OfType<CustomSpecialNodeData>().Single(), row.OfType<DuplicateMergeNodeData>().Single(), row.OfType<CopyCardNodeData>().Single() };
            Assert.All(added, n => Assert.Equal(new[] { boss }, n.connectedNodes));
            // Each node two rows before the boss has its links checked against the three added
            // nodes with Assert.Subset.
            Assert.All(nodes.Where(n => n.gridY == boss.gridY - 2), n => Assert.Subset(n.connectedNodes.ToHashSet(), added.ToHashSet()));
            // Node ids must stay unique after the added nodes.
            Assert.Equal(nodes.Count, nodes.Select(n => n.id).Distinct().Count());

            // The first ordinary region gets no stitch node.
            Assert.Empty(MapGenerator.GenerateMap(RegionProgression.Instance.regions[0], 3, 9, null).nodeData.OfType<CustomSpecialNodeData>());
        }
    }
}
