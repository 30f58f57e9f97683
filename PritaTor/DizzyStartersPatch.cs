/*
 * Runs after AscensionSaveData.NewRun. If Dizzy Starters is active, it adds the Random ability to
 * every card in the new run's deck that is not Uncuttable and does not already have it. Each
 * addition goes in as a card modification through the deck.
 */
using DiskCardGame;
using HarmonyLib;
using GALROVIA.Random;

namespace PritaTor
{
    // Dizzy Starters: every starter deck creature gets the Random sigil.
    [HarmonyPatch(typeof(AscensionSaveData), "NewRun")]
    public static class DizzyStartersPatch
    {
        [HarmonyPostfix]
        public static void Postfix(AscensionSaveData __instance)
        {
            // Checks the instance passed to NewRun, the save data being set up, rather than
            // reading the static Data.
            if (!__instance.ChallengeIsActive(ChallengeRegistry.DizzyStartersChallengeType))
                return;

            if (__instance.currentRun == null || __instance.currentRun.playerDeck == null)
                return;

            // RandomAPI returns None when no Random ability is available; in that case no card is
            // modified and an error is logged.
            Ability randomAbility = RandomAPI.RandomAbility;
            if (randomAbility == Ability.None)
            {
                Plugin.Log.LogError("[GalroVia Challenge] Dizzy Starters: Random ability is invalid.");
                return;
            }

            // Example: in a deck of four cards with one Uncuttable, three modifications are added.
            // If the postfix runs again on the same deck, HasAbility skips all three.
            foreach (var card in __instance.currentRun.playerDeck.Cards)
            {
                if (card == null)
                    continue;

                // Skip cards that should never have abilities applied.
                if (card.HasTrait(Trait.Uncuttable))
                    continue;

                // Idempotency: don't double-add if mod already present.
                if (card.HasAbility(randomAbility))
                    continue;

                var mod = new CardModificationInfo(randomAbility);
                __instance.currentRun.playerDeck.ModifyCard(card, mod);
            }
        }
    }
}
