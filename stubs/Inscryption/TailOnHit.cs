// Stand-in for the card game's Tail On Hit sigil behaviour: a struck card loses its tail; it can regrow it.
using System.Collections;

namespace DiskCardGame
{
    public class TailOnHit : AbilityBehaviour
    {
        public override Ability Ability => Ability.TailOnHit;

        public override bool RespondsToCardGettingAttacked(PlayableCard source) => !Card.Status.lostTail;

        public override IEnumerator OnCardGettingAttacked(PlayableCard source)
        {
            SetTailLost(true);
            yield break;
        }

        /// <summary>Marks the tail lost (or regrown) and redraws the card.</summary>
        public void SetTailLost(bool lost)
        {
            Card.Status.lostTail = lost;
            Card.RenderCard();
        }
    }
}
