// Stand-in for the card game's Tail On Hit sigil behaviour: the card can lose its tail and regrow it.
namespace DiskCardGame
{
    public class TailOnHit : AbilityBehaviour
    {
        public override Ability Ability => Ability.TailOnHit;

        /// <summary>Marks the tail lost (or regrown) and redraws the card.</summary>
        public void SetTailLost(bool lost)
        {
            Card.Status.lostTail = lost;
            Card.RenderCard();
        }
    }
}
