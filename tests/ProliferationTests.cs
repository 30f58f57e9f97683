/*
 * Checks the Proliferation sigil on both sides of the board. On the player's side, damage adds a
 * 1/1 copy costing two bones to the hand. On the opponent's side the copy is queued in front of
 * the card, or merged into an existing queued copy.
 */
using DiskCardGame;
using Xunit;

namespace Tests
{
    public class ProliferationTests : GameTest
    {
        public ProliferationTests(LoadedGame game) : base(game) { }

        [Fact]
        public void TakingDamageGivesThePlayerAOneOneCopyForTwoBonesAndTheOpponentAQueuedOrMergedCopy()
        {
            PlayableCard card = Place(Info("Wolf", 3, 4, Sigil("Proliferation")), PlayerSlot(0));
            Run(card.TakeDamage(1, null));
            CardInfo copy = Assert.Single(Hand).Info;
            // The copy keeps the name but not the stats or cost: a 3/4 Wolf yields a 1/1 that
            // costs 2 bones and no blood.
            Assert.Equal(("Wolf", 1, 1, 2, 0), (copy.name, copy.Attack, copy.Health, copy.BonesCost, copy.BloodCost));

            PlayableCard enemy = Place(Info("Wolf", 3, 4, Sigil("Proliferation")), OpponentSlot(0));
            Run(enemy.TakeDamage(1, null));
            PlayableCard queued = Board.GetCardQueuedForSlot(OpponentSlot(0));
            Assert.Equal(("Wolf", 1, 1), (queued.Info.name, queued.Attack, queued.Health));

            // Slots 1 to 3 are filled in the queue so no free queue slot remains for the second
            // copy.
            for (int i = 1; i < 4; i++)
                Run(Opponent.QueueCard(Info("Squirrel"), OpponentSlot(i)));
            Run(enemy.TakeDamage(1, null));
            // Still four queued cards: the second hit adds no card but merges into the first copy,
            // raising it from 1/1 to 2/2.
            Assert.Equal(4, Opponent.Queue.Count);
            Assert.Equal((2, 2), (queued.Attack, queued.Health));
        }
    }
}
