/*
 * Lets a card attack more times than it has opposing slots. A Harmony prefix on SlotAttackSequence
 * counts the swings and, when there are more than one, records them in the static AttackContext.
 * It then swaps in its own loop, which calls SlotAttackSlot once per swing and clears the context
 * when it stops. CustomAttackResolver separately hands an attacker and target pair to
 * ExtraAttackQueue and waits for it.
 */
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.Combat
{
    /// <summary>
    /// Static state of the one multi-attack run in progress, shared by all callers: Start sets it,
    /// Consume advances it after each swing, and Clear resets it together with LastAttackState.
    /// </summary>
    public static class AttackContext
    {
        public static PlayableCard Card;
        public static PlayableCard OriginalAttacker;
        public static CardSlot OriginalSlot;
        public static int Remaining;
        public static int AttackIndex;
        public static bool Active;

        /// <summary>
        /// Card and OriginalAttacker both receive the given card, but only Card is compared by Is.
        /// A null card still activates the context, with OriginalSlot null and LastAttackState
        /// cleared.
        /// </summary>
        public static void Start(PlayableCard card, int amount)
        {
            Card = card;
            Remaining = amount;
            AttackIndex = 0;
            Active = true;
            OriginalAttacker = card;

            if (card != null)
            {
                OriginalSlot = card.Slot;
                LastAttackState.Start(card, card.Slot);
            }
            else
            {
                OriginalSlot = null;
                LastAttackState.Clear();
            }
        }

        public static bool Is(PlayableCard card)
        {
            return Active && Card == card;
        }

        public static bool HasRemaining()
        {
            return Active && Remaining > 0;
        }

        /// <summary>
        /// Remaining stops at zero, but AttackIndex grows on every call, including calls for
        /// skipped null targets.
        /// </summary>
        public static void Consume()
        {
            if (Remaining > 0)
                Remaining--;

            AttackIndex++;
        }

        /// <summary>
        /// 获取连击开始时的原始攻击者和原始格子。
        /// </summary>
        public static bool TryGetOriginalAttack(out PlayableCard attacker, out CardSlot slot)
        {
            attacker = OriginalAttacker;
            slot = OriginalSlot;

            return attacker != null && slot != null;
        }

        public static void Clear()
        {
            Card = null;
            OriginalAttacker = null;
            OriginalSlot = null;
            Remaining = 0;
            AttackIndex = 0;
            Active = false;
            LastAttackState.Clear();
        }
    }

    /// <summary>
    /// 自定义攻击入口。
    /// </summary>
    public static class CustomAttackResolver
    {
        public static bool IsAdditionalAttack;

        /// <summary>
        /// Returns at once for a missing or dead attacker, or when Enqueue gives no request.
        /// Otherwise it yields one frame at a time until the request is marked completed, so a
        /// caller that yields on it resumes only after that.
        /// </summary>
        public static IEnumerator RequestAttack(
            CardSlot attacker,
            CardSlot target
        )
        {
            if (attacker == null ||
                target == null ||
                attacker.Card == null ||
                attacker.Card.Dead)
                yield break;

            ExtraAttackQueue.AttackRequest request =
                ExtraAttackQueue.Enqueue(attacker, target);

            if (request == null)
                yield break;

            while (!request.completed)
                yield return null;
        }
    }

    /// <summary>
    /// 重写原版 SlotAttackSequence。
    /// 对 Tripler 不接管。
    /// </summary>
    [HarmonyPatch(typeof(CombatPhaseManager), "SlotAttackSequence")]
    public static class DynamicAttackPatch
    {
        [HarmonyPrefix]
        public static bool Prefix(
            CombatPhaseManager __instance,
            CardSlot slot,
            ref IEnumerator __result
        )
        {
            if (slot == null || slot.Card == null)
                return true;

            PlayableCard card = slot.Card;

            // 这里不要重复接管。
            if (card.HasAbility(Ability.Tripler))
                return true;

            // When a run for this card is already active, the existing count is kept and the
            // sequence continues it rather than restarting.
            if (!AttackContext.Is(card))
            {
                List<CardSlot> opposingSlots = card.GetOpposingSlots();

                int originalCount = 0;

                if (opposingSlots != null)
                    originalCount = opposingSlots.Count;

                // This is called before the single-attack check below, so it runs even when the
                // original sequence ends up handling the attack.
                int extra = ExtraAttackState.TakeForAttack(card);

                if (card.HasAbility(ArmorStrike.ArmorStrikeAPI.ArmorStrikeAbility))
                {
                    // One more attack per layer of Armor (DeathShield stack). A card with 1
                    // opposing slot, 1 queued extra attack and 2 DeathShield layers attacks 4 times.
                    int armorStrikeCount = card.GetAbilityStacks(
                        Ability.DeathShield
                    );

                    if (armorStrikeCount > 0)
                        extra += armorStrikeCount;
                }

                // For example, two opposing slots and no extra give 2, so the custom sequence
                // runs; one slot and no extra give 1, so the original runs.
                int total = originalCount + extra;

                // 只有一次攻击时交给原版 SlotAttackSequence。
                if (total <= 1)
                    return true;

                AttackContext.Start(card, total);
            }

            __result = DynamicSequence(__instance, slot);
            return false;
        }

        private static IEnumerator DynamicSequence(
            CombatPhaseManager manager,
            CardSlot slot
        )
        {
            PlayableCard card = slot.Card;

            Singleton<ViewManager>.Instance.SwitchToView(
                Singleton<BoardManager>.Instance.CombatView,
                false,
                false
            );

            Singleton<ViewManager>.Instance.Controller.LockState =
                ViewLockState.Locked;

            while (AttackContext.HasRemaining())
            {
                // Stops early if the card died or left its slot; the Clear and unlock below still
                // run.
                if (card == null ||
                    card.Dead ||
                    card.Slot == null)
                    break;

                List<CardSlot> targets = card.GetOpposingSlots();

                if (targets == null || targets.Count == 0)
                    break;

                // The index is clamped to the last target, so later swings all hit it. With two
                // targets and a total of 4, the indexes are 0, 1, 1, 1: one hit on the first
                // target and three on the second. A null target still uses up a swing.
                int index = Mathf.Min(
                    AttackContext.AttackIndex,
                    targets.Count - 1
                );

                CardSlot target = targets[index];

                if (target == null)
                {
                    AttackContext.Consume();
                    continue;
                }

                yield return manager.SlotAttackSlot(
                    card.Slot,
                    target,
                    targets.Count > 1 ? 0.1f : 0f
                );

                AttackContext.Consume();
            }

            // Reset here so a later SlotAttackSequence for this card starts a new count instead of
            // continuing this one.
            AttackContext.Clear();

            Singleton<ViewManager>.Instance.Controller.LockState =
                ViewLockState.Unlocked;
        }
    }
}
