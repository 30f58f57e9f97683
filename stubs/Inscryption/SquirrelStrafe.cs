// Stand-in for the card game's Squirrel Strafe sigil: a Strafe that leaves a Squirrel behind.
using System.Collections;

namespace DiskCardGame
{
    public class SquirrelStrafe : Strafe
    {
        public override Ability Ability => Ability.SquirrelStrafe;

        /// <summary>A Squirrel is played into the slot the card left.</summary>
        protected override IEnumerator PostSuccessfulMoveSequence(CardSlot cardSlot)
        {
            if (cardSlot.Card == null)
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.Clone(CardLoader.GetCardByName("Squirrel")), cardSlot);
        }
    }
}
