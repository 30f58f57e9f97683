/*
 * Rewrites a card's target list after PlayableCard.GetOpposingSlots whenever the card stands on a
 * slot carrying a HallucinationSlot component. Each original target is replaced by a pseudo-random
 * slot on the enemy side, so the count stays the same but repeats can occur. Seeds come from
 * GetSeed, which mixes the run seed, the card's slot index, the target index and a static counter.
 */
using DiskCardGame;
using HarmonyLib;
using System.Collections.Generic;
using UnityEngine;

namespace PritaTor
{
    [HarmonyPatch(typeof(PlayableCard), "GetOpposingSlots")]
    public static class HallucinationPatch
    {
        /// <summary>
        /// Increments on every GetSeed call and is not reset here, so the same card in the same
        /// slot gets fresh targets on each lookup.
        /// </summary>
        private static int randomCounter = 0;

        [HarmonyPostfix]
        public static void Postfix(
            PlayableCard __instance,
            ref List<CardSlot> __result)
        {
            if (__instance == null || __instance.Slot == null)
            {
                return;
            }

            if (__result == null)
            {
                return;
            }

            // 当前格子没有幻觉格子就不处理
            if (!HasHallucinationSlot(__instance.Slot))
            {
                return;
            }

            // 攻击方向：玩家卡攻击对手，对手卡攻击玩家
            var candidateSlots =
                __instance.OpponentCard
                    ? BoardManager.Instance.PlayerSlotsCopy
                    : BoardManager.Instance.OpponentSlotsCopy;

            if (candidateSlots == null || candidateSlots.Count == 0)
            {
                return;
            }

            int originalCount = __result.Count;

            if (originalCount <= 0)
            {
                return;
            }

            List<CardSlot> result = new List<CardSlot>();

            // Example: with four candidate slots, a value of 0.6 gives floor(2.4) = 2; a value of
            // 1.0 would give 4, which the clamp holds to the last index, 3.
            for (int i = 0; i < originalCount; i++)
            {
                int seed = GetSeed(__instance, i);

                float random01 = SeededRandom.Value(seed);

                int slotIndex =
                    Mathf.FloorToInt(random01 * candidateSlots.Count);

                slotIndex =
                    Mathf.Clamp(
                        slotIndex,
                        0,
                        candidateSlots.Count - 1
                    );

                result.Add(candidateSlots[slotIndex]);
            }

            __result = result;
        }

        private static bool HasHallucinationSlot(CardSlot slot)
        {
            if (slot == null)
            {
                return false;
            }

            HallucinationSlot component =
                slot.GetComponent<HallucinationSlot>();

            return component != null;
        }

        private static int GetSeed(
            PlayableCard card,
            int index)
        {
            int seed =
                SaveManager.SaveFile.GetCurrentRandomSeed();

            int slotIndex =
                card.Slot.Index;

            int counter =
                randomCounter++;

            // Multiply-and-add mixing: run seed 10, slot 2, index 0 and counter 5 give 312, then
            // 9672, then 299837. Large values wrap around in unchecked int arithmetic instead of
            // throwing.
            seed = seed * 31 + slotIndex;
            seed = seed * 31 + index;
            seed = seed * 31 + counter;

            return seed;
        }
    }
}
