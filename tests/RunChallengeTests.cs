/*
 * Checks run challenges: a barred item set, starvation with empty piles, extra slot modifications,
 * overkill reaching the hand, a risky campfire, and currency from overflow damage. Each test turns
 * a challenge on with Activate, drives the game's own sequences through Run, and then reads state,
 * the lines in Shown, or Activations. Most challenge tests also have a companion test without the
 * challenge that pins down the base game behaviour. Seed and SetSeed read and force the save
 * file's random seed, so rolls are repeatable and their consumption can be checked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DiskCardGame;
using GALROVIA.Dialogue;
using InscryptionAPI.Slots;
using PritaTor;
using Xunit;
using static PritaTor.ChallengeRegistry;

namespace Tests
{
    /// <summary>The challenges X10-X16: items, starvation, slots, overkill, campfire and money.</summary>
    public class RunChallengeTests : GameTest
    {
        /// <summary>
        /// Items that Broken Bag must keep out of node choices and out of random consumable draws.
        /// </summary>
        private static readonly string[] ForbiddenItems = { "Hourglass", "Scissors", "CuckooClock", "PocketWatch" };

        /// <summary>
        /// Kept so the load log of the game can be searched for patch errors.
        /// </summary>
        private readonly LoadedGame game;

        /// <summary>
        /// xUnit builds a new instance for each test, so this dialogue reset and save run before
        /// every test, ahead of any assertion on Shown.
        /// </summary>
        public RunChallengeTests(LoadedGame game) : base(game)
        {
            this.game = game;
            ChallengeDialogueSaveData.LoadFromList(null);
            GALROVIA_SaveManager.Save();
        }

        private static int Seed => SaveManager.SaveFile.GetCurrentRandomSeed();

        /// <summary>
        /// randomSeed is private on SaveFile, so it is written by reflection; FireOfFamine tests
        /// fix it to 0 before entering a node.
        /// </summary>
        private static void SetSeed(int seed) => typeof(SaveFile).GetField("randomSeed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SaveManager.SaveFile, seed);

        private static void EnterNode(SpecialNodeData node) => Run(Singleton<SpecialNodeHandler>.Instance.StartSpecialNodeSequence(node));

        /// <summary>
        /// Single throws unless exactly one player slot has the modification, so every use also
        /// asserts that the slot is unique.
        /// </summary>
        private static CardSlot SlotWith<T>() where T : SlotModificationBehaviour => Board.PlayerSlotsCopy.Single(s => s.GetComponent<T>() != null);

        [Fact]
        public void EveryChallengePatchFindsItsTargetInTheGameAsItLoads()
        {
            // Fails on any error or warning line from loading that names one of the challenge
            // patches.
            Assert.DoesNotContain(game.LoadLog, line => (line.StartsWith("[Error") || line.StartsWith("[Warning"))
                && (line.Contains("PritaTor") || line.Contains("GalroVia Challenge") || line.Contains("MoneyShortagePatch")));
        }

        [Fact]
        public void BrokenBagLeavesFourItemsOutOfChoicesAndGiftsHidesTheKnifeAndSaysSoOnce()
        {
            Activate(BrokenBagChallenge);
            StartRun(Info("Squirrel"));
            ProgressionData.SetMechanicLearned(MechanicsConcept.UseConsumable);
            var offered = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                EnterNode(new GainConsumablesNodeData());
                offered.AddRange(Singleton<GainConsumablesSequencer>.Instance.ItemChoices.Select(c => c.name));
            }
            // Three nodes offering three items each, plus 20 seeded draws, give the 29 names
            // asserted below.
            offered.AddRange(Enumerable.Range(0, 20).Select(seed => ItemsUtil.GetRandomUnlockedConsumable(seed).name));

            Assert.Equal(29, offered.Count);
            Assert.Empty(offered.Intersect(ForbiddenItems));
            // Three visits leave three consumables, yet the "not much to choose" line must appear
            // only once.
            Assert.Equal(3, RunState.Run.consumables.Count);
            Assert.Equal(new[] { "Not much for you to choose from this time." }, Shown);

            RunState.Run.consumables.Clear();
            RunState.Run.currency = 20;
            BuyPeltsSequencer trapper = Singleton<BuyPeltsSequencer>.Instance;
            Run(trapper.BuyPelts());
            var knife = trapper.GetComponentInChildren<GenericMainInputInteractable>();
            // Pressing the knife's purchase while Broken Bag is active must change nothing:
            // currency stays at 20 and no consumable is added.
            trapper.OnPurchaseKnifePressed();

            Assert.False(knife.gameObject.activeSelf || knife.enabled);
            Assert.Equal(20, RunState.Run.currency);
            Assert.Empty(RunState.Run.consumables);
        }

        [Fact]
        public void WithoutBrokenBagTheTrapperLaysOutTheKnifeAndSellsIt()
        {
            RunState.Run.currency = 20;
            BuyPeltsSequencer trapper = Singleton<BuyPeltsSequencer>.Instance;
            Run(trapper.BuyPelts());
            var knife = trapper.GetComponentInChildren<GenericMainInputInteractable>();
            Assert.True(knife.gameObject.activeSelf && knife.enabled);

            trapper.OnPurchaseKnifePressed();

            // Without the challenge the same press charges KnifePrice and adds the knife.
            Assert.Equal(20 - BuyPeltsSequencer.KnifePrice, RunState.Run.currency);
            Assert.Equal(new[] { "SkinningKnife" }, RunState.Run.consumables);
        }

        [Fact]
        public void NeverStarvationBringsNoStarvationWhenNothingIsLeftToDrawButWithoutItStarvationComes()
        {
            CardDrawPiles3D piles = CardDrawPiles3D.Instance;
            // Clearing the side pile leaves nothing to draw, the case in which starvation would
            // come.
            piles.SidePile.Clear();
            Activate(NeverStarvationChallenge);

            Run(piles.DrawPhaseSequence());
            Assert.Empty(Opponent.Queue);

            // Clearing the active challenges turns Never Starvation off, so the same draw phase
            // now queues a Starvation card.
            AscensionSaveData.Data.activeChallenges.Clear();
            Run(piles.DrawPhaseSequence());
            Assert.Equal(new[] { "Starvation" }, Opponent.Queue.Select(c => c.Info.name));
        }

        [Fact]
        public void AfterTheOpeningHandEachSlotChallengeTurnsAnotherPlayerSlotAndItsCardsAreChanged()
        {
            Activate(WaterForestChallenge);
            Activate(HallucinationSlotChallenge);
            Activate(StartledSlotChallenge);
            StartRun(Info("Squirrel"));

            Run(CardDrawPiles3D.Instance.DrawOpeningHand());

            // Sorted counts of 0,1,1,1 mean three slots got exactly one modification each and one
            // slot got none.
            Assert.Equal(new[] { 0, 1, 1, 1 }, Board.PlayerSlotsCopy.Select(s => s.GetComponents<SlotModificationBehaviour>().Length).OrderBy(n => n));
            PlayableCard diver = Place(Info("Wolf"), SlotWith<WaterForestSlot>());
            // The diver is assigned to its slot a second time; Submerge must still have a single
            // stack, hidden, not two.
            Run(Board.AssignCardToSlot(diver, SlotWith<WaterForestSlot>()));
            PlayableCard startled = Place(Info("Wolf"), SlotWith<StartledSlot>());

            Assert.Equal(1, diver.GetAbilityStacks(Ability.Submerge));
            Assert.Equal(new[] { Ability.Submerge }, diver.Status.hiddenAbilities);
            // A Wolf has 3 attack on the plain slot, as the next line shows, so the Startled slot
            // lowers it by one to 2.
            Assert.Equal(2, startled.Attack);
            Assert.Equal(3, Place(Info("Wolf"), Board.PlayerSlotsCopy.Single(s => s.GetComponent<SlotModificationBehaviour>() == null)).Attack);
        }

        [Fact]
        public void ACardOnAHallucinationSlotAttacksTheSlotOfTheSeededRoll()
        {
            Activate(HallucinationSlotChallenge);
            StartRun(Info("Squirrel"));
            Run(CardDrawPiles3D.Instance.DrawOpeningHand());
            CardSlot slot = SlotWith<HallucinationSlot>();
            Place(Info("Wolf", 1, 1), slot);
            List<PlayableCard> targets = Board.OpponentSlotsCopy.Select(s => Place(Info("Squirrel", 0, 9), s)).ToList();
            // The patch's private static roll counter is read after each attack to rebuild the
            // roll it used.
            var counter = typeof(HallucinationPatch).GetField("randomCounter", BindingFlags.NonPublic | BindingFlags.Static);
            var picked = new List<int>();

            // Four attacks, each with a fresh roll.
            for (int i = 0; i < 4; i++)
            {
                Run(Combat.SlotAttackSequence(slot));
                // Each roll mixes the run's seed, the slot, the target's number and the roll's count; the
                // attack goes where the latest roll points (the attack count is asked for the slots too).
                int roll = (int)counter.GetValue(null) - 1;
                picked.Add((int)(SeededRandom.Value(((Seed * 31 + slot.Index) * 31 + 0) * 31 + roll) * 4));
            }
            // Every target starts at 9 health and takes 1 per hit, so target i ends at 9 minus its
            // pick count; picks 2,0,2,3 give 8,9,7,8.
            Assert.Equal(Enumerable.Range(0, 4).Select(i => 9 - picked.Count(p => p == i)), targets.Select(c => c.Health));
        }

        [Fact]
        public void OverkillPunishmentSendsAnEnemysOverkillIntoTheFirstCardInHandOnce()
        {
            Activate(OverkillPunishmentChallenge);
            Place(Info("Squirrel", 0, 2, Sigil("Collect Bones")), PlayerSlot(1));
            Place(Info("Squirrel"), PlayerSlot(0));
            Place(Info("Wolf", 3, 9), OpponentSlot(0));
            PlayableCard bee = ToHand(Info("Bee"));
            PlayableCard sturdy = ToHand(Info("Squirrel", 0, 5));

            // The 3-attack Wolf kills the 1-health Squirrel in slot 0 with 2 damage to spare.
            Run(Combat.DoCombatPhase(false));
            // 2 overkill kills the Bee in hand: a bone for its death and one from Collect Bones, beside the board squirrel's.
            Assert.False(bee);
            Assert.Equal(new[] { sturdy }, Hand);
            Assert.Equal(3, Singleton<ResourcesManager>.Instance.PlayerBones);

            Place(Info("Squirrel"), PlayerSlot(0));
            // The second combat sends the same 2 overkill into the sturdy Squirrel, now first in
            // hand: 5 becomes 3, and the warning line is still shown only once.
            Run(Combat.DoCombatPhase(false));

            Assert.Equal(3, sturdy.Health);
            Assert.Equal(new[] { "Surprised? My overkill damage can reach your hand now. Be careful with your first card." }, Shown);
            // A card killed in hand by anything else dies on the first player slot: a Split card splits beside it.
            Run(ToHand(Info("Squirrel", 2, 2, Sigil("Split"))).Die(false, OpponentSlot(0).Card));
            Assert.Equal("Skeleton", PlayerSlot(3).Card.Info.name);
        }

        [Fact]
        public void OverkillPunishmentSparesARedirectStrikeAttackerAndThePlayersOverkill()
        {
            Activate(OverkillPunishmentChallenge);
            PlayableCard inHand = ToHand(Info("Bee"));
            Place(Info("Squirrel"), PlayerSlot(0));
            Place(Info("Wolf", 3, 9, Sigil("Redirect Strike")), OpponentSlot(0));
            // The opponent's Redirect Strike Wolf overkills the Squirrel, but its overkill must
            // not reach the Bee in hand.
            Run(Combat.DoCombatPhase(false));

            Place(Info("Wolf", 5, 9), PlayerSlot(1));
            Place(Info("Squirrel"), OpponentSlot(1));
            Run(Opponent.QueueCard(Info("Squirrel", 0, 9), OpponentSlot(1)));
            // The player's 5-attack Wolf kills the 1-health Squirrel, and its 4 overkill goes into
            // the queued card, 9 down to 5, not into the hand.
            Run(Combat.DoCombatPhase(true));

            Assert.Equal(1, inHand.Health);
            Assert.Equal(5, Opponent.Queue.Single().Health);
        }

        [Fact]
        public void ARedirectStrikeCardsExcessGoesOnTheScaleAndNotIntoTheQueuedCard()
        {
            Place(Info("Wolf", 5, 9, Sigil("Redirect Strike")), PlayerSlot(0));
            Place(Info("Squirrel"), OpponentSlot(0));
            Run(Opponent.QueueCard(Info("Squirrel", 0, 9), OpponentSlot(0)));

            Run(Combat.DoCombatPhase(true));

            // With Redirect Strike the 4 excess damage goes on the scale instead, and the queued
            // card keeps all 9 health.
            Assert.Equal(9, Opponent.Queue.Single().Health);
            Assert.Equal(4, Life.OpponentDamage);
        }

        [Fact]
        public void FireOfFamineMayDevourTheCardOnTheFirstWarmingAndMovesTheSeedEitherWay()
        {
            Activate(FireOfFamineChallenge);
            StartRun(Info("Wolf"), Info("Bee"));
            SetSeed(0);

            // Seed 0 rolls 0.73, past 0.5: the Wolf is eaten before it is warmed.
            EnterNode(new CardStatBoostNodeData());
            Assert.Equal(new[] { "Bee", "PeltHare", "PeltHare" }, Deck.Select(c => c.name));
            Assert.Equal(new[] { "StatBoostIntro", "StatBoostChooseCard", "StatBoostCardEaten" }, Shown);
            // The seed moves from 0 to 1 because the challenge used one roll.
            Assert.Equal(1, Seed);

            // Seed 1 rolls 0.25: the Bee is kept and warmed twice.
            EnterNode(new CardStatBoostNodeData());
            Assert.Equal(3, Deck[0].Attack);
            Assert.Equal(2, Seed);
            // One activation is recorded for each node entered.
            Assert.Equal(new[] { FireOfFamineChallengeType, FireOfFamineChallengeType }, Activations);
        }

        [Fact]
        public void WithoutFireOfFamineTheFirstWarmingIsSafeAndTheSeedStays()
        {
            StartRun(Info("Wolf"));
            SetSeed(0);

            EnterNode(new CardStatBoostNodeData());

            // The Wolf's 3 attack, warmed twice, becomes 5, and the seed stays at 0 because no
            // roll is made.
            Assert.Equal(5, Deck[0].Attack);
            Assert.Equal(0, Seed);
        }

        [Fact]
        public void NoSurvivorsLeavesNobodyAtTheFireSoTheCardIsWarmedWithoutRisk()
        {
            Activate(NoSurvivorsChallenge);
            StartRun(Info("Wolf"));

            EnterNode(new CardStatBoostNodeData());

            // The missing-survivors line comes first, then two attack boosts with no risk line
            // between them.
            Assert.Equal(new[] { "Strange... there doesn't seem to be anyone here.", "StatBoostAttackIncreased", "StatBoostAttackIncreased", "StatBoostOutro" }, Shown);
            Assert.False(RunState.Run.survivorsDead);
        }

        [Fact]
        public void MoneyShortageGivesNoCurrencyForDamagePastTheScaleAndSkipsItsAnimation()
        {
            Activate(MoneyShortageChallenge);
            // 7 attack tips the scale by its limit of 5; the 2 past it is the overflow that would
            // become currency.
            Place(Info("Wolf", 7, 1), PlayerSlot(0));

            Run(Combat.DoCombatPhase(true));

            // With Money Shortage the overflow pays nothing and the view is never moved to the
            // scales.
            Assert.Equal((5, 0), (Life.Balance, RunState.Run.currency));
            Assert.NotEqual(View.Scales, Singleton<ViewManager>.Instance.CurrentView);
        }

        [Fact]
        public void WithoutMoneyShortageDamagePastTheScaleBecomesCurrencyShownOnTheScale()
        {
            Place(Info("Wolf", 7, 1), PlayerSlot(0));

            Run(Combat.DoCombatPhase(true));

            // Without the challenge the same 2 overflow becomes 2 currency and the view moves to
            // the scales.
            Assert.Equal((5, 2), (Life.Balance, RunState.Run.currency));
            Assert.Equal(View.Scales, Singleton<ViewManager>.Instance.CurrentView);
        }
    }
}
