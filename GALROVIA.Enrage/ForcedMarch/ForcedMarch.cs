/*
 * Forced March gives its card +1 attack for each move of a friendly card, with stacks lasting
 * until the end of the owner's next turn. ForcedMarchPatch records, before every
 * BoardManager.AssignCardToSlot, the card's current slot and its destination. The behaviour asks
 * IsActualMovement whether the latest assignment moved a card between two different slots, which
 * excludes a card placed with no previous slot. Each instance also adds itself to the static
 * ActiveForcedMarch list on Awake and removes itself on OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.ForcedMarch
{
public class ForcedMarchBehaviour : ExtendedAbilityBehaviour
{
    public override Ability Ability => ForcedMarchAPI.ability.Id;

    public static List<ForcedMarchBehaviour> ActiveForcedMarch = new List<ForcedMarchBehaviour>();

    private int expiringStacks = 0;
    private int currentTurnStacks = 0;

    private void Awake()
    {
        if (!ActiveForcedMarch.Contains(this)) ActiveForcedMarch.Add(this);
    }

    private void OnDestroy()
    {
        ActiveForcedMarch.Remove(this);
    }

    /// <summary>
    /// Buffs only its own card, adding the stacks from the current and the previous owner turn.
    /// </summary>
    public override int GetPassiveAttackBuff(PlayableCard target)
    {
        if (Card == null || Card.Dead || !Card.OnBoard || target != Card)
            return 0;

        return expiringStacks + currentTurnStacks;
    }

    public override bool RespondsToOtherCardAssignedToSlot(PlayableCard otherCard)
    {
        if (Card == null || Card.Dead || !Card.OnBoard) return false;
        if (otherCard == null || otherCard.Dead || otherCard.Slot == null) return false;
        // Only cards on the same side as this card count.
        if (otherCard.OpponentCard != Card.OpponentCard) return false;
        if (!ForcedMarchPatch.IsActualMovement(otherCard)) return false;
        return true;
    }

    /// <summary>
    /// Repeats the same checks before acting, then adds one stack.
    /// </summary>
    public override IEnumerator OnOtherCardAssignedToSlot(PlayableCard otherCard)
    {
        if (Card == null || Card.Dead || !Card.OnBoard) yield break;
        if (otherCard == null || otherCard.Dead || otherCard.Slot == null) yield break;
        if (otherCard.OpponentCard != Card.OpponentCard) yield break;
        if (!ForcedMarchPatch.IsActualMovement(otherCard)) yield break;

        yield return PreSuccessfulTriggerSequence();
        
        currentTurnStacks++;

        yield return LearnAbility(0.25f);
    }

    public override bool RespondsToTurnEnd(bool playerTurnEnd)
    {
        if (Card == null || Card.Dead || !Card.OnBoard) return false;
        bool ownerIsPlayer = !Card.OpponentCard;
        // Fires only at the end of the owner's own turn.
        return playerTurnEnd == ownerIsPlayer;
    }

    public override IEnumerator OnTurnEnd(bool playerTurnEnd)
    {
        if (Card == null || Card.Dead || !Card.OnBoard) yield break;
        
        bool isPlayerCard = !Card.OpponentCard;
        if (playerTurnEnd != isPlayerCard) yield break;
        
        // Rolls stacks over: two moves in the owner's turn give +2; at its end expiring is 2 and
        // current 0, still +2; one move in the next enemy turn gives +3; at the owner's next turn
        // end expiring becomes current, so the first 2 drop off.
        expiringStacks = currentTurnStacks;
        currentTurnStacks = 0;
    }
}

[HarmonyPatch(typeof(BoardManager), "AssignCardToSlot")]
public static class ForcedMarchPatch
{
    public class AssignmentRecord
    {
        public CardSlot PreviousSlot;
        public CardSlot DestinationSlot;

        public AssignmentRecord(CardSlot previousSlot, CardSlot destinationSlot)
        {
            PreviousSlot = previousSlot;
            DestinationSlot = destinationSlot;
        }

        /// <summary>
        /// True only when the card left one slot for a different one.
        /// </summary>
        public bool IsMovement =>
            PreviousSlot != null &&
            DestinationSlot != null &&
            PreviousSlot != DestinationSlot;
    }

    public static readonly Dictionary<PlayableCard, AssignmentRecord> Assignments =
        new Dictionary<PlayableCard, AssignmentRecord>();

    [HarmonyPrefix]
    public static void Prefix(PlayableCard card, CardSlot slot)
    {
        if (card == null) return;

        // card.Slot is read before the original method runs, so it is the slot being left; each
        // new assignment overwrites any older record for the same card.
        Assignments[card] = new AssignmentRecord(card.Slot, slot);
    }

    public static bool IsActualMovement(PlayableCard card)
    {
        if (card == null || card.Slot == null) return false;
        if (!Assignments.TryGetValue(card, out AssignmentRecord rec)) return false;
        // The record must name the card's current slot, which ties it to the assignment that just
        // happened rather than an older one.
        if (rec.DestinationSlot != card.Slot) return false;
        return rec.IsMovement;
    }
}
}
