/*
 * Tests for starter decks and several sigils, each run on a fresh board built through the GameTest
 * helpers. Cards are cloned with Info and placed with Place. Combat and deaths are driven to
 * completion with Run, which also fails the test on any logged error. The GameTest constructor
 * makes a new save and battle for every test, so bones and slots start empty.
 */
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Ascension;
using Xunit;

namespace Tests
{
    public class DecksTests : GameTest
    {
        public DecksTests(LoadedGame game) : base(game) { }

        [Fact]
        public void ChoosingHiveWillStartsARunWithItsThreeCards()
        {
            // Nine decks whose internal names carry the com.galrovia. prefix must be registered;
            // Single then fails if the "Hive Will" title is missing or appears twice.
            Assert.Equal(9, StarterDeckManager.NewDecks.Count(d => d.Info.name.StartsWith("com.galrovia.")));
            string hive = StarterDeckManager.NewDecks.Single(d => d.Info.title == "Hive Will").Info.name;

            AscensionMenuScreens.StartRunWithDeck(hive);

            // Only the first three cards are compared, so the deck may hold more after them;
            // Assert.Equal compares sequences, so their order matters too.
            Assert.Equal(new[] { "Beehive", "GALROVIA_BEE_WORKER", "GALROVIA_BEE_QUEEN" },
                AscensionSaveData.Data.currentRun.playerDeck.Cards.Select(c => c.name).Take(3));
        }
    }

    public class CollectBonesTests : GameTest
    {
        public CollectBonesTests(LoadedGame game) : base(game) { }

        [Fact]
        public void AnotherCreatureDyingGivesOneBoneButTheHoldersOwnDeathNone()
        {
            // Info sets base power 0 and health 2 and appends the sigil. With no power the holder
            // kills nothing, so any bone must come from the sigil.
            PlayableCard holder = Place(Info("Squirrel", 0, 2, Sigil("Collect Bones")), PlayerSlot(0));
            PlayableCard other = Place(Info("Squirrel"), PlayerSlot(1));

            // The false argument marks a death that is not a sacrifice.
            Run(other.Die(false));
            Assert.Equal(1, Singleton<ResourcesManager>.Instance.PlayerBones);

            // Bones stay at 1 after the holder itself dies, so its own death adds nothing.
            Run(holder.Die(false));
            Assert.Equal(1, Singleton<ResourcesManager>.Instance.PlayerBones);
        }
    }

    public class SplitTests : GameTest
    {
        public SplitTests(LoadedGame game) : base(game) { }

        [Fact]
        public void KilledInCombatItSplitsIntoHalvesOnBothSidesWrappingAtTheEdge()
        {
            // The temporary +4/+4 mod raises the 3/5 base to 7/9, and the wolf's 9 power still
            // kills it in one hit.
            Place(Info("Squirrel", 3, 5, Sigil("Split")), PlayerSlot(0)).AddTemporaryMod(new CardModificationInfo(4, 4));
            Place(Info("Wolf", 9, 9), OpponentSlot(0));

            Run(Combat.DoCombatPhase(false));

            Assert.Null(PlayerSlot(0).Card);
            // Slot 0 has no left neighbour, so that half wraps to slot 3, the row's far end in
            // this setup; the other half goes to slot 1, and slot 2 stays empty.
            foreach (int i in new[] { 1, 3 })
            {
                Assert.Equal("Skeleton", PlayerSlot(i).Card.Info.name);
                Assert.Equal((3, 2), (PlayerSlot(i).Card.Attack, PlayerSlot(i).Card.Health));
            }
            Assert.Null(PlayerSlot(2).Card);
        }

        [Fact]
        public void ASacrificedSplitCardSplitsNothing()
        {
            PlayableCard card = Place(Info("Squirrel", 3, 5, Sigil("Split")), PlayerSlot(0));

            // True marks a sacrifice, and no slot in the row may receive a half.
            Run(card.Die(true));

            Assert.All(Board.PlayerSlotsCopy, s => Assert.Null(s.Card));
        }
    }

    public class BalanceTests : GameTest
    {
        public BalanceTests(LoadedGame game) : base(game) { }

        [Fact]
        public void AlliesAttackWithTheHigherStatAndEnemiesWithTheLower()
        {
            // Holder 2/1, ally 1/3, enemy 3/1. The ally attacks with max(1, 3) = 3 and the enemy
            // with min(3, 1) = 1, while the holder keeps its own 2.
            PlayableCard holder = Place(Info("Squirrel", 2, 1, Sigil("Balance")), PlayerSlot(0));
            PlayableCard ally = Place(Info("Squirrel", 1, 3), PlayerSlot(1));
            PlayableCard enemy = Place(Info("Wolf", 3, 1), OpponentSlot(2));

            Run(Combat.DoCombatPhase(true));

            Assert.Equal(3, ally.Attack);
            Assert.Equal(1, enemy.Attack);
            Assert.Equal(2, holder.Attack);
            // Slots 0 and 1 face empty opponent slots, so both hit directly for 2 + 3. The enemy
            // in slot 2 has no player card opposite it.
            Assert.Equal(2 + 3, Life.OpponentDamage);
        }
    }

    public class DevouringMawTests : GameTest
    {
        public DevouringMawTests(LoadedGame game) : base(game) { }

        [Fact]
        public void KillingTakesTheVictimsPowerHealthAndPositiveSigils()
        {
            // The 2-power maw needs two combat phases to kill the 1/4 victim. It then gains 1
            // power and 4 health, going from 2/3 to 3/7, keeps Sharp and drops Brittle.
            PlayableCard maw = Place(Info("Squirrel", 2, 3, Sigil("Devouring Maw")), PlayerSlot(0));
            Place(Info("Squirrel", 1, 4, Ability.Sharp, Ability.Brittle), OpponentSlot(0));
            Place(Info("Squirrel", 0, 1), OpponentSlot(1));

            Run(Combat.DoCombatPhase(true));
            Run(Combat.DoCombatPhase(true));

            Assert.Null(OpponentSlot(0).Card);
            Assert.Equal((3, 7), (maw.Attack, maw.MaxHealth));
            Assert.True(maw.HasAbility(Ability.Sharp));
            Assert.False(maw.HasAbility(Ability.Brittle));
        }
    }
}
