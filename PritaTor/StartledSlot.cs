/*
 * Defines a slot modification that lowers attack by one. The slot type is registered with a
 * rulebook entry. A postfix on a card's passive attack buffs subtracts one whenever the card's
 * slot carries a StartledSlot component.
 */
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Helpers;
using InscryptionAPI.Slots;
using HarmonyLib;

namespace PritaTor;

[HarmonyPatch(typeof(PlayableCard), "GetPassiveAttackBuffs")]
public static class StartledPatch
{
    [HarmonyPostfix]
    public static void Postfix(PlayableCard __instance, ref int __result)
    {
        if (__instance == null || __instance.Slot == null) return;
        if (HasStartledSlot(__instance.Slot))
        {
            // Applied after the original total is computed, so a card with a +1 buff ends at a net
            // 0.
            __result -= 1;
        }
    }

    private static bool HasStartledSlot(CardSlot slot)
    {
        if (slot == null) return false;
        return slot.GetComponent<StartledSlot>() != null;
    }
}

public class StartledSlot : SlotModificationBehaviour
    {
        public static SlotModificationManager.ModificationType SlotType;

        public static void Add_StartledSlot()
        {
            // The returned type is stored in SlotType, which slot generation passes to
            // SetSlotModification.
            SlotType = SlotModificationManager.New("GALROVIA.Challenge", "StartledSlot", typeof(StartledSlot), TextureHelper.GetImageAsTexture("startled_slot.png"))
                .SetRulebook("Startled Slot", "Creatures on this space lose 1 attack.", TextureHelper.GetImageAsTexture("startled_rulebook.png"), SlotModificationManager.ModificationMetaCategory.Part1Rulebook);
        }
    }
