/*
 * Checks the Bloody Gear sigil. A creature struck by the holder carries a blood stack, and when
 * that creature dies, a GALROVIA_BROKEN_FLESH card reaches the player's hand. The flesh card has
 * the dead creature's tribes and sigils. A creature that was never struck gives nothing.
 */
using DiskCardGame;
using GALROVIA.SmallSigils;
using Xunit;

namespace Tests
{
    public class BloodyGearTests : GameTest
    {
        public BloodyGearTests(LoadedGame game) : base(game) { }

        [Fact]
        public void AWolfStruckAndKilledByTheHolderComesBackAsFleshWithItsBloodTribesAndSigils()
        {
            Place(Info("Squirrel", 2, 1, Sigil("Bloody Gear")), PlayerSlot(0));
            PlayableCard wolf = Place(Info("Wolf", 3, 2, Ability.Flying), OpponentSlot(0));
            // Reach comes from a temporary mod rather than from the card info, so the flesh check
            // shows that sigils from temporary mods are carried over together with the printed
            // Flying.
            wolf.AddTemporaryMod(new CardModificationInfo(Ability.Reach));

            Run(Combat.DoCombatPhase(true));

            Assert.Equal(1, SmallSigilManager.GetStacks(wolf, SmallSigilType.BloodSigil));
            PlayableCard flesh = Assert.Single(Hand);
            Assert.Equal("GALROVIA_BROKEN_FLESH", flesh.Info.name);
            Assert.Equal((2, 2), (flesh.Attack, flesh.Health));
            Assert.Equal(new[] { Tribe.Canine }, flesh.Info.tribes);
            Assert.Equal(new[] { Ability.Flying, Ability.Reach }, flesh.Info.Abilities);
        }

        [Fact]
        public void AStruckCreatureDyingOtherwiseGivesFleshOfItsBloodAndAnUnstruckOneNothing()
        {
            Place(Info("Squirrel", 1, 1, Sigil("Bloody Gear")), PlayerSlot(0));
            PlayableCard struck = Place(Info("Wolf", 0, 3), OpponentSlot(0));
            PlayableCard unstruck = Place(Info("Wolf", 0, 3), OpponentSlot(1));

            Run(Combat.DoCombatPhase(true));
            // The unstruck wolf dies first and the hand is checked empty before the struck one
            // dies, so flesh comes only from the strike mark and not from any death.
            Run(unstruck.Die(false));
            Assert.Empty(Hand);
            Run(struck.Die(false));

            PlayableCard flesh = Assert.Single(Hand);
            Assert.Equal((1, 1), (flesh.Attack, flesh.Health));
        }
    }
}
