/*
 * Limits side-pile draws while a card with the GreedyCard trait sits in a player slot. A prefix on
 * CardDrawPiles3D.DrawFromSidePile finds the first such card and counts each draw it allows. Once
 * the count reaches five, it skips the draw and plays that card's dialogue instead.
 */
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.CardTraits
{
public static class GreedyCardManager
{
    public static GreedyCardTrait GetActiveGreedyCard()
    {
        if (Singleton<BoardManager>.Instance == null)
            return null;

        foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
        {
            if (slot.Card == null)
                continue;

            GreedyCardTrait trait = slot.Card.GetComponent<GreedyCardTrait>();

            if (trait != null)
            {
                return trait;
            }
        }

        return null;
    }
}

[HarmonyPatch(typeof(CardDrawPiles3D), "DrawFromSidePile")]
public static class GreedyCardPatch
{
    [HarmonyPrefix]
    public static bool Prefix(CardDrawPiles3D __instance)
    {
        GreedyCardTrait greedyCard =
            GreedyCardManager.GetActiveGreedyCard();

        if (greedyCard == null)
            return true;

        if (greedyCard.ShouldBlock())
        {
            __instance.StartCoroutine(
                greedyCard.PlayDialogue()
            );

            // Returning false stops the original draw method from running.
            return false;
        }

        greedyCard.AddDrawCount();
        return true;
    }
}
}
