/*
 * Grants Plated Armor for every two kills by a card with the BloodArmor trait. A postfix on
 * PlayableCard.Die reads the killer and skips it if it is absent, dead or off the board. Otherwise
 * it forwards the kill to a per-card counter component, creating that component if needed. The
 * component turns each pair of kills into one temporary PlatedArmor mod.
 */
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.CardTraits
{
    // ==========================
    // 铁血铠甲
    // 每2次击杀 => 获得 +1 层装甲
    // ==========================

    [HarmonyPatch(typeof(PlayableCard), "Die")]
    public static class BloodArmorKillPatch
    {
        [HarmonyPostfix]
        public static void Postfix(PlayableCard __instance, PlayableCard killer)
        {
            if (__instance == null)
                return;

            if (killer == null)
                return;

            if (killer.Dead || !killer.OnBoard)
                return;

            if (!killer.HasCardTrait(CardTraitIds.BloodArmor))
                return;

            BloodArmorTrait component =
                killer.GetComponent<BloodArmorTrait>();

            if (component == null)
            {
                component =
                    killer.gameObject.AddComponent<BloodArmorTrait>();
            }

            component.RegisterKill();
        }
    }

    public class BloodArmorTrait : MonoBehaviour
    {
        private const int KillRequired = 2;

        private int killCount = 0;

        /// <summary>
        /// 当前卡牌成功杀死另一张牌时调用。
        /// 每2次击杀才增加1层装甲。
        /// </summary>
        public void RegisterKill()
        {
            PlayableCard card = GetComponent<PlayableCard>();

            if (card == null || card.Dead || !card.OnBoard)
                return;

            // This is checked again here because RegisterKill is public and can be reached without
            // the patch's own trait check.
            if (!card.HasCardTrait(CardTraitIds.BloodArmor))
                return;

            killCount += 1;

            // The loop keeps any leftover. Kills 1 and 2 give one armor and reset the count to 0,
            // and a third kill leaves the count at 1.
            while (killCount >= KillRequired)
            {
                killCount -= KillRequired;
                AddArmor(card);
            }
        }

        private void AddArmor(PlayableCard card)
        {
            if (card == null || card.Dead)
                return;

            CardModificationInfo mod = new CardModificationInfo(Ability.PlatedArmor);

            card.AddTemporaryMod(mod);

            if (card.Anim != null)
            {
                card.Anim.LightNegationEffect();
            }

            // The card is redrawn and its face-up effects refreshed after the mod is added.
            card.RenderCard();
            card.UpdateFaceUpOnBoardEffects();
        }
    }
}
