/*
 * Checks that a Strafe Strike card attacks after moving with Strafe. Being placed must not count
 * as the move.
 */
using DiskCardGame;
using Xunit;

namespace Tests
{
    public class StrafeStrikeTests : GameTest
    {
        public StrafeStrikeTests(LoadedGame game) : base(game) { }

        [Fact]
        public void AfterMovingItAttacksTheSlotOppositeButBeingPlayedIsNoMove()
        {
            PlayableCard first = Place(Info("Squirrel", 0, 5), OpponentSlot(0));
            PlayableCard second = Place(Info("Squirrel", 0, 5), OpponentSlot(1));
            PlayableCard striker = Place(Info("Squirrel", 2, 1, Sigil("Strafe Strike"), Ability.Strafe), PlayerSlot(0));

            // At turn end the striker strafes from slot 0 to slot 1 and attacks there: the second
            // squirrel drops from 5 to 3 while the first, opposite where it was played, stays at
            // 5.
            Run(Turns.DoTurnEnd(true));

            Assert.Same(striker, PlayerSlot(1).Card);
            Assert.Equal((5, 3), (first.Health, second.Health));
        }
    }
}
