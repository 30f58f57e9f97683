using System.Collections;
using DiskCardGame;
using HarmonyLib;
using GALROVIA.Patches;
using UnityEngine;

namespace GALROVIA.Combat
{
    [HarmonyPatch(
        typeof(CombatPhaseManager),
        "DealOverkillDamage")]
    public static class OverkillPatch
    {
        /// <summary>
        /// Returning true lets the game's own overkill run; setting __result and returning false
        /// replaces it for a card queued in the opposing slot.
        /// </summary>
        [HarmonyPrefix]
        public static bool Prefix(
            CombatPhaseManager __instance,
            int damage,
            CardSlot attackingSlot,
            CardSlot opposingSlot,
            ref IEnumerator __result)
        {
            if (damage <= 0 ||
                opposingSlot == null)
            {
                return true;
            }

            var card =
                Singleton<BoardManager>.Instance
                .GetCardQueuedForSlot(
                    opposingSlot);

            if (card == null)
            {
                return true;
            }

            // ====================================
            // Gem Bind 正常禁用
            // ====================================

            if (
                EnemyDrawCreatedCardPatch
                .PendingOverkillProtection
                .Contains(card))
            {
                // Protection applies once: the entry is removed so that later overkill hits the
                // card normally.
                EnemyDrawCreatedCardPatch
                .PendingOverkillProtection
                .Remove(card);

                __result =
                    EmptyRoutine();

                return false;
            }

            // ====================================
            // BloodPrinter Merge
            // - 没受伤
            // - 不显示 Blocked
            // ====================================

            if (
                EnemyDrawCreatedCardPatch
                .MergingCards
                .Contains(card))
            {
                // Merging cards are not removed here, so every overkill against them is skipped
                // while they stay in the set.
                __result =
                    EmptyRoutine();

                return false;
            }

            // ====================================
            // 获取当前攻击逻辑中的攻击者
            // ====================================

            PlayableCard attacker =
                LastAttackState.Attacker;

            // Without a recorded attacker, TakeDamage would have no source, so the game's own
            // overkill is used instead.
            if (attacker == null)
            {
                return true;
            }

            __result =
                DealOverkillReplacement(
                    card,
                    attacker,
                    damage);

            return false;
        }

        private static IEnumerator EmptyRoutine()
        {
            yield break;
        }

        private static IEnumerator DealOverkillReplacement(
        PlayableCard card,
        PlayableCard attacker,
        int damage)
        {
            if (card == null)
            {
                yield break;
            }

            /*
             原版一样
             */
            yield return new WaitForSeconds(0.1f);

            Singleton<ViewManager>.Instance.SwitchToView(
                Singleton<BoardManager>.Instance.QueueView,
                false,
                false
            );

            // The finally block returns the camera to the default view even if the coroutine is
            // stopped or a damage trigger throws.
            try
            {
                yield return new WaitForSeconds(0.3f);

                /*
                 Death Shield
                 */
                if (card.HasAbility(Ability.DeathShield))
                {
                    yield return ShowBlocked(card);
                }
                else
                {
                    /*
                     PreOverkillDamage
                     原版在这里播放
                     DamageCreepAnim
                     */
                    yield return PreOverkillDamage(card);

                    /*
                     OnTakeDamage
                     会触发:
                     
                     Billow
                     TriggerBottomShield
                     Venomous
                     ...
                     */
                    yield return card.TakeDamage(
                        damage,
                        attacker
                    );

                    /*
                     PostOverkillDamage
                     OnOtherCardTookOverkillDamage
                     ...
                     */
                    yield return PostOverkillDamage(card);
                }
            }
            finally
            {
                Singleton<ViewManager>.Instance.SwitchToView(
                    View.Default,
                    false,
                    false
                );
            }
        }

        /// <summary>
        /// The pre, post and blocked steps call private CombatPhaseManager methods by name; if one
        /// is missing or does not return a coroutine, that step is skipped silently.
        /// </summary>
        private static IEnumerator PreOverkillDamage(
        PlayableCard card)
        {
            var method =
                AccessTools.Method(
                    typeof(CombatPhaseManager),
                    "PreOverkillDamage");

            if (method == null)
            {
                yield break;
            }

            var routine =
                method.Invoke(
                    Singleton<CombatPhaseManager>.Instance,
                    new object[]
                    {
                        card
                    }) as IEnumerator;

            if (routine != null)
            {
                yield return routine;
            }
        }

        private static IEnumerator PostOverkillDamage(
        PlayableCard card)
        {
            var method =
                AccessTools.Method(
                    typeof(CombatPhaseManager),
                    "PostOverkillDamage");

            if (method == null)
            {
                yield break;
            }

            var routine =
                method.Invoke(
                    Singleton<CombatPhaseManager>.Instance,
                    new object[]
                    {
                        card
                    }) as IEnumerator;

            if (routine != null)
            {
                yield return routine;
            }
        }

        private static IEnumerator ShowBlocked(PlayableCard card)
        {
            var method =
                AccessTools.Method(
                    typeof(CombatPhaseManager),
                    "ShowCardBlocked"
                );

            if (method == null)
                yield break;

            var routine =
                method.Invoke(
                    Singleton<CombatPhaseManager>.Instance,
                    new object[]
                    {
                        card
                    }
                ) as IEnumerator;

            if (routine != null)
                yield return routine;
        }
    }
}
