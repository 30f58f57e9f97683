/*
 * Restores a card's normal art: the normal hermit crab portrait first, then the normal tail
 * portrait, so on a card configured for both, the tail image is applied last and stays.
 */
using System.Collections;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.CardHelper.Portrait
{
    public static class PortraitRefresh
    {
        public static IEnumerator Refresh(PlayableCard card)
        {
            if (card == null || card.Info == null)
            {
                yield break;
            }

            yield return HermitCrabPortraitSwitch.ResetPortrait(card);
            TailPortraitSwitch.Reset(card);

            card.RenderCard();
        }
    }
}
