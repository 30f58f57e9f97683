/*
 * A Harmony postfix on the merge sequencer's list of sacrifice candidates. It removes every card
 * that has the PitifulSacrifice trait and leaves null or empty lists untouched.
 */
using DiskCardGame;
using HarmonyLib;

namespace GALROVIA.CardTraits
{
    [HarmonyPatch(typeof(CardMergeSequencer), "GetValidCardsForSacrifice")]
    internal static class CardMergeSequencer_SpecialPeltSacrificePatch
    {
        [HarmonyPostfix]
        private static void Postfix(ref System.Collections.Generic.List<CardInfo> __result)
        {
            if (__result == null || __result.Count == 0)
                return;

            __result.RemoveAll(card =>
                card != null &&
                card.HasCardTrait(CardTraitIds.PitifulSacrifice)
            );
        }
    }
}
