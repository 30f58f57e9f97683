/*
 * Counts life-shield stacks on a card and uses them to survive lethal hits. A prefix on
 * PlayableCard.TakeDamage lets the normal method run when there are no stacks or the damage is not
 * lethal. Otherwise it spends one stack and replaces the damage routine with one that aims to
 * leave the card at 1 health.
 */
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA
{
    public class GALROVIA_LifeShield : MonoBehaviour
    {
        public int stacks = 0;

        public int GetStacks()
        {
            return stacks;
        }

        public void AddShield(int amount)
        {
            if (amount <= 0)
                return;

            stacks += amount;

            PlayableCard card = GetComponent<PlayableCard>();

            if (card != null)
            {
                card.RenderCard();
                // Besides redrawing the card, adding stacks starts the ShieldTransform coroutine
                // on it, while removing a stack only redraws and refreshes effects.
                card.StartCoroutine(ShieldTransform.Transform(card));
            }
        }

        public bool ConsumeShield()
        {
            if (stacks <= 0)
                return false;

            stacks--;

            PlayableCard card = GetComponent<PlayableCard>();

            if (card != null)
            {
                card.RenderCard();
                card.UpdateFaceUpOnBoardEffects();
            }

            return true;
        }
    }

    [HarmonyPatch(typeof(PlayableCard), "TakeDamage")]
    public static class LifeShieldPatch
    {
        [HarmonyPrefix]
        public static bool Prefix(PlayableCard __instance, int damage, PlayableCard attacker, ref System.Collections.IEnumerator __result)
        {
            if (__instance == null)
                return true;

            GALROVIA_LifeShield shield = __instance.GetComponent<GALROVIA_LifeShield>();

            // 没有护盾时，完全使用原版逻辑
            if (shield == null || shield.stacks <= 0)
                return true;

            // 有护盾时：只在伤害能杀死目标时触发保命
            if (damage >= __instance.Health)
            {
                shield.ConsumeShield();

                __result = SaveByLifeShield(__instance, damage, attacker);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 通用保命逻辑：
        /// 不调用 OnAboutToReceiveDamage；
        /// 只把本次致死伤害改成留 1 HP。
        /// </summary>
        private static System.Collections.IEnumerator SaveByLifeShield(
            PlayableCard card,
            int damage,
            PlayableCard attacker)
        {
            if (card == null || card.Dead)
                yield break;

            // Adds Health − 1 to damageTaken, aiming to leave exactly 1 health; for example,
            // health 5 adds 4. The damage argument is not used here.
            card.Status.damageTaken += card.Health - 1;
            card.OnStatsChanged();
            card.RenderCard();
            card.UpdateFaceUpOnBoardEffects();

            yield return null;
        }
    }
}
