// Stand-in for the card game's draw piles: the side deck the player draws from into the hand.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DiskCardGame
{
    public class CardDrawPiles : ManagedBehaviour { }

    public class CardDrawPiles3D : CardDrawPiles
    {
        /// <summary>Deals the opening hand; the stand-in has no draw piles yet, so none is drawn.</summary>
        public IEnumerator DrawOpeningHand()
        {
            yield break;
        }

        /// <summary>The side deck: ten Squirrels, as a battle of the first act starts with.</summary>
        public List<CardInfo> SidePile { get; } = Enumerable.Range(0, 10).Select(_ => CardLoader.GetCardByName("Squirrel")).ToList();

        /// <summary>The player draws the top card of the side deck into the hand.</summary>
        public void DrawFromSidePile()
        {
            if (SidePile.Count == 0) return;
            CardInfo info = SidePile[0];
            SidePile.RemoveAt(0);
            StartCoroutine(Singleton<CardSpawner>.Instance.SpawnCardToHand(info));
        }
    }
}
