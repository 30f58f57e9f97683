/*
 * Extends the opening-hand draw: once the original draw coroutine finishes and half a second
 * passes, the challenge slot modifications are generated on the board.
 */
using System.Collections;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace PritaTor;

public static class OpeningHandSlotPatch
{
    [HarmonyPatch(typeof(CardDrawPiles3D), "DrawOpeningHand")]
    public static class DrawOpeningHandPatch
    {
        private static IEnumerator Postfix(IEnumerator result)
        {
            yield return result;
            yield return new WaitForSeconds(0.5f);
            yield return SlotChallengePatch.GenerateChallengeSlots();
        }
    }
}
