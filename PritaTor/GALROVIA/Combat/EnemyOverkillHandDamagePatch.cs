/*
 * While the overkill punishment challenge is active, sends enemy overkill aimed at the player's
 * side into the first card of the player's hand, and skips the game's normal overkill for that
 * attack. The DealOverkillDamage prefix decides whether this happens. EnemyOverkillHandResolver
 * then shows the board, passes the damage to HandDamageResolver.Deal and plays a first-time
 * dialogue. Separately, HandDeathSlotWrapper gives any hand card that dies a board slot for the
 * length of its Die coroutine and clears it afterwards.
 */
using System.Collections;
using DiskCardGame;
using HarmonyLib;
using GALROVIA.RedirectStrike;
using UnityEngine;

namespace GALROVIA.Combat
{
    [HarmonyPatch(typeof(CombatPhaseManager), "DealOverkillDamage")]
    public static class EnemyOverkillHandDamagePatch
    {
        /// <summary>
        /// Returns true, so the original runs, for non-positive damage, a missing attacker, a
        /// player attack, a non-player target slot or an attacker with Redirect Strike. Otherwise
        /// the replacement coroutine goes into __result and the original is skipped.
        /// </summary>
        public static bool Prefix(
            int damage,
            CardSlot attackingSlot,
            CardSlot opposingSlot,
            ref IEnumerator __result)
        {
            if (damage <= 0)
                return true;

            if (attackingSlot == null || attackingSlot.Card == null)
                return true;

            // Only affects enemy overkill. Player overkill must remain unchanged.
            if (attackingSlot.IsPlayerSlot)
                return true;

            if (opposingSlot == null || !opposingSlot.IsPlayerSlot)
                return true;

            // Redirect Strike overkill should keep normal behaviour.
            if (attackingSlot.Card.HasAbility(RedirectStrikeAPI.ability.Id))
                return true;

            bool challengeEnabled = false;

            // Any exception while reading the challenge state, such as a null
            // AscensionSaveData.Data, counts as the challenge being off.
            try
            {
                challengeEnabled =
                    AscensionSaveData.Data.ChallengeIsActive(
                        PritaTor.ChallengeRegistry
                            .OverkillPunishmentChallengeType);
            }
            catch
            {
                challengeEnabled = false;
            }

            if (!challengeEnabled)
                return true;

            ChallengeActivationUI.TryShowActivation(
                PritaTor.ChallengeRegistry
                    .OverkillPunishmentChallengeType);

            __result = EnemyOverkillHandResolver.Resolve(
                damage,
                attackingSlot.Card);

            return false;
        }
    }

    public static class EnemyOverkillHandResolver
    {
        public static IEnumerator Resolve(
            int damage,
            PlayableCard attacker)
        {
            // Only the first card in hand takes the damage. With an empty hand the overkill does
            // nothing, because the prefix has already skipped the original overkill.
            PlayerHand hand = Singleton<PlayerHand>.Instance;

            if (hand == null || hand.CardsInHand.Count == 0)
                yield break;

            PlayableCard card = hand.CardsInHand[0];

            if (card == null)
                yield break;

            // Show the player hand while the punish happens.
            if (Singleton<ViewManager>.Instance != null &&
                Singleton<BoardManager>.Instance != null)
            {
                Singleton<ViewManager>.Instance.SwitchToView(
                    Singleton<BoardManager>.Instance.DefaultView,
                    false,
                    false);

                yield return new WaitForSeconds(0.3f);
            }

            yield return HandDamageResolver.Deal(card, damage, attacker);

            yield return GALROVIA.Dialogue.SigilDialogueAPI.ShowFirstTime(
                "EnemyOverkillHandDamage",
                "Surprised? My overkill damage can reach your hand now. Be careful with your first card.",
                card);
        }
    }

    [HarmonyPatch(typeof(PlayableCard), "Die")]
    public static class HandDeathSlotWrapper
    {
        private static readonly System.Reflection.FieldInfo slotField =
            typeof(PlayableCard).GetField(
                "slot",
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic);

        /// <summary>
        /// Only cards still in the hand are changed, and only when the board has at least one
        /// player slot; board cards keep their own slot.
        /// </summary>
        public static void Prefix(
            PlayableCard __instance,
            ref CardSlot __state)
        {
            __state = null;

            if (__instance == null || slotField == null)
                return;

            PlayerHand hand = Singleton<PlayerHand>.Instance;

            if (hand == null || !hand.CardsInHand.Contains(__instance))
                return;

            BoardManager board = Singleton<BoardManager>.Instance;

            if (board == null || board.PlayerSlotsCopy.Count == 0)
                return;

            // Play the death on a real player board slot. Do NOT use null here:
            // SlotVisual reads __instance.Slot.Card during die animation.
            __state = null;
            slotField.SetValue(__instance, board.PlayerSlotsCopy[0]);
        }

        /// <summary>
        /// Die is a coroutine, so the slot is cleared only after the death it returns has run.
        /// </summary>
        public static IEnumerator Postfix(
            IEnumerator __result,
            PlayableCard __instance,
            CardSlot __state)
        {
            yield return __result;

            if (__instance == null || slotField == null)
                yield break;

            PlayerHand hand = Singleton<PlayerHand>.Instance;

            if (hand == null)
                yield break;

            // The slot is cleared only if the card is still listed in the hand, so a card that
            // left the hand during its death keeps whatever slot it has.
            if (hand.CardsInHand.Contains(__instance))
                slotField.SetValue(__instance, null);
        }
    }
}
