/*
 * Defines a slot modification that gives the Submerge sigil to cards placed on it. When a card is
 * assigned to the slot, the card gains Submerge as a hidden ability and a temporary mod tagged
 * with a fixed singleton id. Cards that already have Submerge or SubmergeSquid are skipped. The
 * tag lets later assignments recognise a card that was already handled. Registration builds the
 * slot type and its rulebook entry once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Helpers;
using InscryptionAPI.Slots;
using HarmonyLib;

namespace PritaTor;

public class WaterForestSlot : SlotModificationBehaviour
{
    public static SlotModificationManager.ModificationType SlotType;

    private const string WATER_FOREST_ID = "galrovia_water_forest_submerge";
    /// <summary>
    /// Created once per behaviour instance and added to each card that this slot grants the sigil.
    /// </summary>
    private readonly CardModificationInfo waterMod = new CardModificationInfo
    {
        abilities = new List<Ability> { Ability.Submerge },
        singletonId = WATER_FOREST_ID,
        nonCopyable = true,
        RemoveOnUpkeep = false
    };
    private static bool initialized = false;

    public override bool RespondsToOtherCardAssignedToSlot(PlayableCard otherCard)
    {
        // Reacts only to the card currently in this slot, and only if that card does not already
        // carry the tag.
        return otherCard != null && Slot.Card == otherCard && !HasWaterForestMod(otherCard);
    }

    public override IEnumerator OnOtherCardAssignedToSlot(PlayableCard otherCard)
    {
        if (otherCard == null) yield break;
        if (HasWaterForestMod(otherCard)) yield break;

        // Cards that already submerge get nothing, so the sigil is never added twice.
        if (!otherCard.HasAbility(Ability.Submerge) && !otherCard.HasAbility(Ability.SubmergeSquid))
        {
            otherCard.Status.hiddenAbilities.Add(Ability.Submerge);
            otherCard.AddTemporaryMod(waterMod);
            otherCard.OnStatsChanged();
        }
        yield break;
    }

    private bool HasWaterForestMod(PlayableCard card)
    {
        if (card == null) return false;

        // Only temporary mods are searched, because that is where the assignment handler puts the
        // tag.
        foreach (CardModificationInfo mod in card.TemporaryMods)
        {
            if (mod.singletonId == WATER_FOREST_ID)
            {
                return true;
            }
        }

        return false;
    }

    public static void Add_WaterForestSlot()
    {
        // Guards against repeat calls registering a second slot type and overwriting SlotType.
        if (initialized) return;
        initialized = true;

        SlotType = SlotModificationManager.New(
                "GALROVIA.Challenge",
                "WaterForestSlot",
                typeof(WaterForestSlot),
                TextureHelper.GetImageAsTexture("water_forest_slot.png"))
            .SetRulebook(
                "Submerge Slot",
                "Creatures that enter this space gain the Submerge sigil for this battle.",
                TextureHelper.GetImageAsTexture("water_forest_rulebook.png"),
                SlotModificationManager.ModificationMetaCategory.Part1Rulebook);
    }
}
