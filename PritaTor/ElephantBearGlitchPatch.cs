/*
 * Replaces the tutorial bear-glitch sequence with one that fills the opponent's side with
 * GALROVIA_Elephant cards when the Elephant Mode challenge is active, and leaves the original
 * running otherwise. TargetMethod finds BearGlitchSequence by reflection. The prefix swaps in
 * ElephantGlitchSequence as the returned coroutine, and that sequence places the cards and passes
 * each one to GiveCardReachAndRedColor.
 */
using DiskCardGame;
using HarmonyLib;
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace PritaTor
{
    [HarmonyPatch]
    public static class ElephantBearGlitchPatch
    {
        /// <summary>
        /// Harmony calls this to choose the target, since the class attribute names none; only
        /// static members are searched, so an instance method with this name would not be found.
        /// </summary>
        private static MethodBase TargetMethod()
        {
            var method = typeof(Tutorial4BattleSequencer)
                .GetMethod(
                    "BearGlitchSequence",
                    BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

            if (method == null)
            {
                Plugin.Log.LogError("[GALROVIA Elephant] BearGlitchSequence NOT FOUND!");
                return null;
            }

            return method;
        }

        /// <summary>
        /// Returning false skips the original, and the game runs the coroutine assigned to __result
        /// in its place; returning true leaves __result untouched and keeps the vanilla bear.
        /// </summary>
        [HarmonyPrefix]
        private static bool BearGlitchSequencePrefix(ref IEnumerator __result)
        {
            if (AscensionSaveData.Data == null)
            {
                Plugin.Log.LogWarning("[GALROVIA Elephant] AscensionSaveData.Data == null.");
                return true;
            }

            bool active =
                AscensionSaveData.Data.ChallengeIsActive(
                    ChallengeRegistry.ElephantModeChallengeType);

            if (!active)
            {
                return true;
            }

            __result = ElephantGlitchSequence();
            return false;
        }

        private static IEnumerator ElephantGlitchSequence()
        {
            // The icon is shown before the card lookup, so it still appears when the lookup fails
            // and the sequence stops.
            ChallengeActivationUI.TryShowActivation(
                ChallengeRegistry.ElephantModeChallengeType);

            CardInfo elephantInfo =
                CardLoader.GetCardByName("GALROVIA_Elephant");

            if (elephantInfo == null)
            {
                Plugin.Log.LogError("[GALROVIA Elephant] GALROVIA_Elephant NOT FOUND!");
                yield break;
            }

            UIManager.Instance.Effects
                .GetEffect<ScreenGlitchEffect>()
                .SetIntensity(1f, 1f);

            CameraEffects.Instance.Shake(0.1f, 1f);

            AudioController.Instance.PlaySound2D("broken_hum");

            // For each opponent slot, an elephant is queued behind the slot unless the queue
            // already holds a card for it, and one is placed on the slot if it is empty. Whatever
            // card then occupies the slot is marked, including a card that was already there.
            foreach (var slot in BoardManager.Instance.OpponentSlotsCopy)
            {
                if (!TurnManager.Instance.Opponent.QueuedSlots.Contains(slot))
                {
                    yield return TurnManager.Instance.Opponent.QueueCard(
                        elephantInfo,
                        slot
                    );
                }

                if (slot.Card == null)
                {
                    yield return BoardManager.Instance.CreateCardInSlot(
                        elephantInfo,
                        slot
                    );
                }

                if (slot.Card != null)
                {
                    GiveCardReachAndRedColor(slot.Card);
                }
            }

            // The queue is separate from the board, so queued elephants are tagged here by card
            // name; other queued cards are left alone.
            foreach (var queuedCard in TurnManager.Instance.Opponent.Queue)
            {
                if (queuedCard == null || queuedCard.Info == null)
                {
                    continue;
                }

                if (queuedCard.Info.name == "GALROVIA_Elephant")
                {
                    GiveCardReachAndRedColor(queuedCard);
                }
            }

            yield return new WaitForSeconds(0.5f);
        }

        private static void GiveCardReachAndRedColor(PlayableCard card)
        {
            if (card == null)
            {
                return;
            }

            // The Reach mod is flagged fromTotem and added as a temporary mod, while the red glow
            // is applied only when the card has a stats layer.
            CardModificationInfo reachMod =
                new CardModificationInfo(
                    Ability.Reach);

            reachMod.fromTotem = true;

            if (card.StatsLayer != null)
            {
                card.StatsLayer.SetEmissionColor(
                    GameColors.Instance.glowRed);
            }

            card.AddTemporaryMod(reachMod);
        }
    }
}
