/*
 * Checks the PritaTor challenges as registered: titles, point values, icons, stack limits, and the
 * incompatibilities, which are listed on both sides. It checks that first-time challenge lines
 * show once per name and stay shown after a save and load, and what each challenge does in play:
 * No Growth, No Woodcarver, Dizzy Starters, Double Trial, Broken Start, Bad Things and Elephant
 * Bosses. Activations records each time a challenge takes effect and Shown records each dialogue
 * line, and most tests assert on both after running coroutines through the GameTest helpers.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using GALROVIA.Dialogue;
using InscryptionAPI.Ascension;
using PritaTor;
using Xunit;
using static PritaTor.ChallengeRegistry;

namespace Tests
{
    public class ChallengeTests : GameTest
    {
        private const string BrokenPelt = "GALROVIA_BROKEN_PELT";

        public ChallengeTests(LoadedGame game) : base(game)
        {
            // A save in which no first-time line has been shown yet.
            ChallengeDialogueSaveData.LoadFromList(null);
            // Saving right after clearing the record writes a save with no lines shown, so a later
            // Load in a test can only bring back lines shown during that test.
            GALROVIA_SaveManager.Save();
        }

        [Fact]
        public void SixteenChallengesAreRegisteredWithPointsIconsAndTheFourExclusionsBothWays()
        {
            // Sixteen challenges in registration order, with their point values; No Survivors
            // (−30) and Never Starvation (−15) are the two with negative points.
            Assert.Equal(new[]
            {
                ("No Growth", 10), ("No Woodcarver", 10), ("Dizzy Starters", 5), ("Double Trial", 50), ("Broken Start", 15),
                ("Bad Things", 10), ("Elephant Bosses", 50), ("Broken Bag", 35), ("Never Starvation", -15), ("Water Forest", 15),
                ("Hallucination Forest", 15), ("Startled Forest", 15), ("Overkill Punishment", 35), ("Fire of Famine", 20),
                ("No Survivors", -30), ("Money Shortage", 5)
            }, ChallengeManager.NewChallenges.Select(c => (c.Challenge.title, c.Challenge.pointValue)));
            Assert.All(ChallengeManager.NewChallenges, c => Assert.NotNull(c.Challenge.activatedSprite));
            // Broken Start can be stacked twice and Bad Things three times, which the stacked
            // tests below rely on.
            Assert.Equal((2, 3), (ChallengeManager.GetFullChallenge(BrokenStartChallenge).MaxStacks, ChallengeManager.GetFullChallenge(BadThingsChallenge).MaxStacks));

            var pairs = new[]
            {
                (FireOfFamineChallengeType, NoSurvivorsChallengeType), (BadThingsChallengeType, DizzyStartersChallengeType),
                (BadThingsChallengeType, AscensionChallenge.CardsConsumedOnDeath), (ElephantModeChallengeType, AscensionChallenge.StartingDamage)
            };
            // Each pair has to be listed as incompatible from both sides, while No Growth excludes
            // nothing.
            foreach (var (a, b) in pairs)
            {
                Assert.Contains(b, ChallengeManager.GetFullChallenge(a).IncompatibleChallenges);
                Assert.Contains(a, ChallengeManager.GetFullChallenge(b).IncompatibleChallenges);
            }
            Assert.Empty(ChallengeManager.GetFullChallenge(NoGrowthChallenge).IncompatibleChallenges);
        }

        [Fact]
        public void AFirstTimeLineShowsOncePerNameAndStaysShownAfterSaveAndLoad()
        {
            Run(ChallengeDialogueManager.ShowFirstTime("Test", "First"));
            // A second call for "Test" shows nothing even with different text, so once-only is
            // keyed on the name, not on the line.
            Run(ChallengeDialogueManager.ShowFirstTime("Test", "Again"));
            Run(ChallengeDialogueManager.ShowFirstTime("Other", "Other line"));
            Assert.Equal(new[] { "First", "Other line" }, Shown);
            // Showing the lines must leave the player's hand unlocked.
            Assert.False(Singleton<PlayerHand>.Instance.PlayingLocked);

            // The game starts again: what was shown comes back from the save.
            ChallengeDialogueSaveData.LoadFromList(null);
            GALROVIA_SaveManager.Load();
            Run(ChallengeDialogueManager.ShowFirstTime("Test", "First"));
            // After the reload, the test expects neither name to show again, including "Other"
            // asked for through SigilDialogueAPI, so the count stays at 2.
            Run(SigilDialogueAPI.ShowFirstTime("Other", "Other line", null));
            Assert.Equal(2, Shown.Count);
        }

        [Fact]
        public void NoGrowthGivesThePlayersFledglingPlusOneOnceInsteadOfEvolvingWhileTheOpponentsEvolves()
        {
            Activate(NoGrowthChallenge);
            PlayableCard cub = Place(Info("WolfCub"), PlayerSlot(0));
            PlayableCard enemyCub = Place(Info("WolfCub"), OpponentSlot(0));

            Run(Turns.DoUpkeepPhase(true));
            Run(Turns.DoUpkeepPhase(true));
            // Two player upkeeps and one opponent upkeep: the player's cub stays a WolfCub with
            // 2/2 and its Evolve hidden, and the opponent's cub becomes a Wolf. The echo line
            // appears once although it is checked twice.
            Run(Turns.DoUpkeepPhase(false));

            Assert.Equal(("WolfCub", 2, 2), (cub.Info.name, cub.Attack, cub.Health));
            Assert.Contains(Ability.Evolve, cub.Status.hiddenAbilities);
            Assert.Equal("Wolf", enemyCub.Info.name);
            Assert.Equal(new[] { "They were meant to evolve... but only an echo answered." }, Shown);
        }

        [Fact]
        public void WithoutNoGrowthThePlayersFledglingEvolves()
        {
            PlayableCard cub = Place(Info("WolfCub"), PlayerSlot(0));

            Run(Turns.DoUpkeepPhase(true));

            Assert.Equal("Wolf", cub.Info.name);
        }

        [Fact]
        public void NoWoodcarverLeavesTotemNodesOutOfEveryMapAndTheMapSaysSoOnce()
        {
            StartRun(Info("Squirrel"));
            // Without the challenge, at least one of ten generated maps has a totem node, so their
            // absence afterwards comes from the challenge.
            Assert.Contains(Enumerable.Range(0, 10).SelectMany(_ => MapGenerator.GenerateMap(null, 4, 10, null).nodeData), n => n is BuildTotemNodeData);

            Activate(NoWoodcarverChallenge);
            for (int i = 0; i < 10; i++)
                Assert.DoesNotContain(MapGenerator.GenerateMap(null, 4, 10, null).nodeData, n => n is BuildTotemNodeData);
            Run(GameMap.Instance.ShowMapSequence(1f));
            // The map sequence runs twice, but the line is shown once; the challenge activates
            // once per map generated after Activate, ten times in all.
            Run(GameMap.Instance.ShowMapSequence(1f));

            Assert.True(GameMap.Instance.FullyUnrolled && PlayerMarker.Instance.Shown);
            Assert.Equal(new[] { "Sorry,she doesn't have enough wood." }, Shown);
            Assert.Equal(10, Activations.Count(c => c == NoWoodcarverChallengeType));
        }

        [Fact]
        public void DizzyStartersGivesEveryCardOfTheNewRunButUncuttableOnesTheRandomSigilThatPicksTheTarget()
        {
            Activate(DizzyStartersChallenge);
            CardInfo uncuttable = Info("Squirrel");
            uncuttable.traits.Add(Trait.Uncuttable);

            StartRun(Info("Wolf"), uncuttable, Info("Bee"));

            // Deck order is the three given cards and then the two pelts seen in the Broken Start
            // and Bad Things tests; only the uncuttable Squirrel at index 1 goes without the
            // Random sigil.
            Assert.Equal(new[] { true, false, true, true, true },
                Deck.Select(c => c.HasAbility(Sigil("Random"))));
            Place(Deck[0], PlayerSlot(0));
            List<PlayableCard> targets = Board.OpponentSlotsCopy.Select(s => Place(Info("Squirrel", 0, 99), s)).ToList();
            for (int i = 0; i < 4; i++) Run(Combat.DoCombatPhase(true));
            // Every opponent slot holds a 99-health target, and over four combats at least one
            // target other than the one in slot 0 must be hit, which shows that the sigil chose
            // the target.
            Assert.Contains(targets.Skip(1), t => t.Health < 99);
        }

        [Fact]
        public void DoubleTrialGivesEveryTotemBottomTheOpponentBuildsDoubleStrike()
        {
            Activate(DoubleTrialChallenge);
            var totem = new TotemItemData();

            ((Part1Opponent)Opponent).AssembleTotem(totem);

            Assert.Equal(Ability.DoubleStrike, totem.bottom.effectParams.ability);
            Assert.Equal(new[] { DoubleTrialChallengeType }, Activations);
        }

        [Fact]
        public void BrokenStartTwiceBreaksBothStartingPeltsAndLeavesLaterLookupsAlone()
        {
            Activate(BrokenStartChallenge, 2);

            List<string> deck = StartRun(Info("Squirrel"));

            // With two copies active, both starting pelts become broken ones, and a later card
            // lookup of PeltHare still returns the normal card.
            Assert.Equal(new[] { "Squirrel", BrokenPelt, BrokenPelt }, deck);
            Assert.Equal("PeltHare", CardLoader.GetCardByName("PeltHare").name);
        }

        [Fact]
        public void BadThingsTurnsOneNonPeltStarterCardPerActiveCopyIntoABrokenPelt()
        {
            Activate(BadThingsChallenge, 2);

            List<string> deck = StartRun(Info("PeltHare"), Info("Squirrel"), Info("Wolf"), Info("Bee"));

            Assert.Equal("PeltHare", deck[0]);
            // The pelt at index 0 is kept; two of the next three non-pelt cards become broken
            // pelts (one per copy), the two trailing pelts stay, and the starter deck data itself
            // is unchanged.
            Assert.Equal(2, deck.Skip(1).Take(3).Count(n => n == BrokenPelt));
            Assert.Equal(new[] { "PeltHare", "PeltHare" }, deck.Skip(4));
            Assert.Equal(new[] { "PeltHare", "Squirrel", "Wolf", "Bee" }, StarterDecksUtil.GetInfo("TestStarterDeck").cards.Select(c => c.name));
        }

        [Fact]
        public void ElephantBossesFillEveryEmptySlotAndQueueSlotWithReachElephantsOnTheBosssSecondTurn()
        {
            Activate(ElephantModeChallenge);
            // Only a boss opponent triggers the elephants, so it replaces the default opponent on
            // the turn manager.
            Turns.Opponent = Turns.gameObject.AddComponent<Part1BossOpponent>();
            Place(Info("Wolf"), OpponentSlot(0));

            Run(Turns.OpponentTurn());
            // After the boss's first turn, slots 1 and up are still empty.
            Assert.All(Board.OpponentSlotsCopy.Skip(1), s => Assert.Null(s.Card));
            Run(Turns.OpponentTurn());

            static bool ReachElephant(PlayableCard c) => c.Info.name == "GALROVIA_Elephant" && c.TemporaryMods.Any(m => m.abilities.Contains(Ability.Reach));
            Assert.Equal("Wolf", OpponentSlot(0).Card.Info.name);
            // On the second turn, every empty slot and every queue slot is filled with an elephant
            // carrying a Reach temporary mod, while the Wolf in slot 0 stays.
            Assert.All(Board.OpponentSlotsCopy.Skip(1), s => Assert.True(ReachElephant(s.Card)));
            Assert.Equal(Board.OpponentSlotsCopy, Turns.Opponent.QueuedSlots);
            Assert.All(Turns.Opponent.Queue, c => Assert.True(ReachElephant(c)));
        }

        [Fact]
        public void TheRunIntroShowsEachActiveStarterChallengesLineOnceAcrossRuns()
        {
            Activate(BrokenStartChallenge);
            Activate(DizzyStartersChallenge);

            StartRun(Info("Squirrel"));
            StartRun(Info("Squirrel"));

            // Across two runs, each line shows only once, but both challenges still activate in
            // each run, which gives four recorded activations.
            Assert.Equal(new[] { "Sorry,I don't have anything better.Good luck.", "They have all lost their sense of direction." }, Shown);
            Assert.Equal(new[] { BrokenStartChallengeType, DizzyStartersChallengeType, BrokenStartChallengeType, DizzyStartersChallengeType }, Activations);
        }
    }
}
