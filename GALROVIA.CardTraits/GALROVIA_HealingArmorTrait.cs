/*
 * Turns healing into life-shield stacks for cards with the HealingArmor trait. A prefix on
 * PlayableCard.HealDamage records Health before healing in Harmony's state slot, and the postfix
 * measures the change in Health afterward. That gain feeds a per-card accumulator, which adds one
 * GALROVIA_LifeShield stack for every two points.
 */
using DiskCardGame;
using HarmonyLib;
using GALROVIA;
using UnityEngine;

namespace GALROVIA.CardTraits
{
    [HarmonyPatch(typeof(PlayableCard), "HealDamage")]
    internal static class HealingArmorHealPatch
    {
        /// <summary>
        /// A null card records 0, and the postfix returns early for null in any case.
        /// </summary>
        private static void Prefix(PlayableCard __instance, out int __state)
        {
            __state = __instance != null ? __instance.Health : 0;
        }

        private static void Postfix(PlayableCard __instance, int __state)
        {
            if (__instance == null || __instance.Info == null || __instance.Dead || !__instance.OnBoard)
                return;

            // Example: health 1 before and 4 after gives healed = 3. A heal that changes nothing
            // gives 0 and is ignored.
            int healed = __instance.Health - __state;

            if (healed <= 0)
                return;

            if (!__instance.HasCardTrait(CardTraitIds.HealingArmor))
                return;

            HealingArmorTrait component = __instance.GetComponent<HealingArmorTrait>();

            if (component == null)
            {
                component = __instance.gameObject.AddComponent<HealingArmorTrait>();
            }

            component.RegisterHealing(healed);
        }
    }

    public class HealingArmorTrait : MonoBehaviour
    {
        private const int HealRequired = 2;

        private int accumulatedHealing = 0;

        /// <summary>
        /// 记录一次治疗量。
        /// 每累计 2 点治疗，获得 1 层生命保护。
        /// </summary>
        public void RegisterHealing(int amount)
        {
            if (amount <= 0)
                return;

            PlayableCard card = GetComponent<PlayableCard>();

            if (card == null || card.Dead || !card.OnBoard)
                return;

            if (!card.HasCardTrait(CardTraitIds.HealingArmor))
                return;

            accumulatedHealing += amount;

            // Leftover points carry over. With 1 stored, a heal of 3 makes 4, which gives two
            // shields and leaves 0. A later heal of 1 then stores 1.
            while (accumulatedHealing >= HealRequired)
            {
                accumulatedHealing -= HealRequired;
                AddLifeShield(card);
            }
        }

        /// <summary>
        /// 给当前牌添加 1 层生命保护。
        /// </summary>
        private void AddLifeShield(PlayableCard card)
        {
            if (card == null || card.Dead)
                return;

            GALROVIA.GALROVIA_LifeShield shield = card.GetComponent<GALROVIA.GALROVIA_LifeShield>();

            if (shield == null)
            {
                shield = card.gameObject.AddComponent<GALROVIA.GALROVIA_LifeShield>();
            }

            shield.AddShield(1);

            if (card.Anim != null)
            {
                card.Anim.LightNegationEffect();
            }

            card.RenderCard();
            card.UpdateFaceUpOnBoardEffects();
        }
    }
}
