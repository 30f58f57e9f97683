// Stand-in for the card game's currency bowl: showing teeth dropping in is an animation only.
using System.Collections;
using UnityEngine;

namespace DiskCardGame
{
    public class CurrencyBowl : Singleton<CurrencyBowl>
    {
        public IEnumerator ShowGain(int amount, bool enterFromAbove = false)
        {
            yield return new WaitForSeconds(0.05f * amount);
        }
    }
}
