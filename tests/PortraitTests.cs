/*
 * Checks which portrait sprites a placed card renders. A custom card must carry its own portrait
 * and emission. Cards with two portraits held in extended properties must swap between them when
 * their state changes: the Skink's tail being lost and regrown, and a DeathShield card's shield
 * breaking. WithPortraits stores two known sprite names so each test can tell from portrait.name
 * which of the two is shown.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using Xunit;

namespace Tests
{
    public class PortraitTests : GameTest
    {
        public PortraitTests(LoadedGame game) : base(game) { }

        /// <summary>
        /// Puts "Portrait_Normal" under the first key and "Portrait_Alt" under the second, so the
        /// asserts can name which key's sprite is in use.
        /// </summary>
        private static CardInfo WithPortraits(CardInfo info, string normalKey, string otherKey)
            => info.SetExtendedProperty(normalKey, "Portrait_Normal").SetExtendedProperty(otherKey, "Portrait_Alt");

        [Fact]
        public void SquirrelBallHasTheNewPortraitAndEmission()
        {
            PlayableCard ball = Place(Info("SquirrelBall"), PlayerSlot(0));

            Assert.Equal("SquirrelBall", ball.RenderInfo.portrait.name);
            Assert.Equal("SquirrelBall_em", ball.RenderInfo.portraitEmission.name);
        }

        [Fact]
        public void LosingTheTailShowsTheLostTailPortraitAndRegrowingItTheNormalOne()
        {
            PlayableCard skink = Place(WithPortraits(Info("Skink"), "GALROVIA.TailNormalPortrait", "GALROVIA.TailLostPortrait"), PlayerSlot(0));
            // The opposing Wolf (1 attack, 9 health) is there to hit the skink during the combat
            // phase, which must leave its tail lost and its portrait switched.
            Place(Info("Wolf", 1, 9), OpponentSlot(0));

            Run(Combat.DoCombatPhase(false));
            Assert.Equal("Portrait_Alt", skink.RenderInfo.portrait.name);

            // Regrowing the tail directly must switch the portrait back at once, with no further
            // combat.
            skink.GetComponent<TailOnHit>().SetTailLost(false);
            Assert.Equal("Portrait_Normal", skink.RenderInfo.portrait.name);
        }

        [Fact]
        public void AShieldedCardShowsItsArmoredPortraitUntilTheShieldBreaks()
        {
            CardInfo info = WithPortraits(Info("Squirrel", 0, 2, Ability.DeathShield), "GALROVIA.NormalPortrait", "GALROVIA.ArmoredPortrait");
            PlayableCard crab = Place(info, PlayerSlot(0));
            // The shield is up as soon as the card is placed, so the armored portrait must already
            // be showing.
            Assert.Equal("Portrait_Alt", crab.RenderInfo.portrait.name);

            // One point of damage is absorbed by DeathShield, which breaks the shield and must
            // bring back the normal portrait.
            Run(crab.TakeDamage(1, null));

            Assert.Equal("Portrait_Normal", crab.RenderInfo.portrait.name);
        }
    }
}
