/*
 * Attaches trait behaviour components to a card each time the game calls PlayableCard.SetInfo. A
 * Harmony postfix hands the card to the injector, which parses the PelreVexs list and adds the
 * matching component for five trait IDs. A component is added only if the card does not already
 * have it, so repeated SetInfo calls or duplicated entries do not stack copies.
 */
using System;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.CardTraits
{
public static class CardTraitManager {
    public static Dictionary<string, Type> Traits = new Dictionary<string, Type>() {
        { CardTraitIds.BeeHunter, typeof(GALROVIA.CardTraits.BeeHunterTrait) },
        { CardTraitIds.GreedyCard, typeof(GALROVIA.CardTraits.GreedyCardTrait) }
    };
}
/// <summary>
/// Runs after every SetInfo, so a card whose info changes gains components for its new traits,
/// while components it already has are not removed.
/// </summary>
[HarmonyPatch(typeof(PlayableCard), "SetInfo")]
public static class CardTraitSetInfoPatch
{
    [HarmonyPostfix]
    public static void Postfix(
        PlayableCard __instance,
        CardInfo info)
    {
        CardTraitInjector.AddTraitBehaviours(__instance);
    }
}

public static class CardTraitInjector
{
    public static void AddTraitBehaviours(PlayableCard card)
    {
        if (card == null || card.Info == null)
            return;

        // Same property as CardTraitAPI; the name must match TraitProperty there.
        string traits = card.Info.GetExtendedProperty("PelreVexs");

        if (string.IsNullOrWhiteSpace(traits))
            return;

        // Each entry is trimmed and compared exactly. A trait with no branch below, such as Bee or
        // PitifulSacrifice, adds no component here.
        foreach (string rawTrait in traits.Split(','))
        {
            string traitName = rawTrait.Trim();

            if (traitName == CardTraitIds.BeeHunter)
            {
                if (card.GetComponent<GALROVIA.CardTraits.BeeHunterTrait>() == null)
                    card.gameObject.AddComponent<GALROVIA.CardTraits.BeeHunterTrait>();
            }

            if (traitName == CardTraitIds.GreedyCard)
            {
                if (card.GetComponent<GALROVIA.CardTraits.GreedyCardTrait>() == null)
                    card.gameObject.AddComponent<GALROVIA.CardTraits.GreedyCardTrait>();
            }

            if (traitName == CardTraitIds.BloodDevourer)
            {
                if (card.GetComponent<GALROVIA.CardTraits.BloodDevourerTrait>() == null)
                    card.gameObject.AddComponent<GALROVIA.CardTraits.BloodDevourerTrait>();
            }

            // The kill and heal patches also create these components on demand, so adding them
            // here only makes them present from the start.
            if (traitName == CardTraitIds.BloodArmor)
            {
                if (card.GetComponent<GALROVIA.CardTraits.BloodArmorTrait>() == null)
                    card.gameObject.AddComponent<GALROVIA.CardTraits.BloodArmorTrait>();
            }
            
            if (traitName == CardTraitIds.HealingArmor)
            {
                if (card.GetComponent<GALROVIA.CardTraits.HealingArmorTrait>() == null)
                    card.gameObject.AddComponent<GALROVIA.CardTraits.HealingArmorTrait>();
            }
        }
    }
}
}
