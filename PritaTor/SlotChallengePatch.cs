/*
 * Turns player board slots into challenge slots in ascension runs. GenerateChallengeSlots reads
 * how many water-forest, hallucination and startled challenges are active. For each kind, in that
 * order, it shows the activation and has ApplySlot change that many random slots. One slot list is
 * shared across the three calls, and ApplySlot removes each slot it changes, so a slot gets at
 * most one of these modifications per generation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Slots;
using UnityEngine;

namespace PritaTor;

public static class SlotChallengePatch
{
    /// <summary>
    /// Cleared at the start of each generation, then filled with every slot that generation
    /// modifies.
    /// </summary>
    public static List<CardSlot> ModifiedSlots = new List<CardSlot>();

    public static IEnumerator GenerateChallengeSlots()
    {
        if (!SaveFile.IsAscension)
        {
            yield break;
        }

        BoardManager3D board = Singleton<BoardManager3D>.Instance;
        if (board == null)
        {
            yield break;
        }

        ModifiedSlots.Clear();
        List<CardSlot> availableSlots = board.PlayerSlotsCopy.ToList();
        // Seeded from the run seed plus a fixed offset, so the same seed and board pick the same
        // slots each time.
        System.Random slotRandom = new System.Random(SaveManager.SaveFile.GetCurrentRandomSeed() + 777);
        int waterForestCount = AscensionSaveData.Data.GetNumChallengesOfTypeActive(ChallengeRegistry.WaterForestChallengeType);
        if (waterForestCount > 0)
        {
            ChallengeActivationUI.TryShowActivation(ChallengeRegistry.WaterForestChallengeType);
            yield return ApplySlot(availableSlots, waterForestCount, WaterForestSlot.SlotType, slotRandom);
        }

        int hallucinationCount = AscensionSaveData.Data.GetNumChallengesOfTypeActive(ChallengeRegistry.HallucinationSlotChallengeType);
        if (hallucinationCount > 0)
        {
            ChallengeActivationUI.TryShowActivation(ChallengeRegistry.HallucinationSlotChallengeType);
            yield return ApplySlot(availableSlots, hallucinationCount, HallucinationSlot.SlotType, slotRandom);
        }

        int startledCount = AscensionSaveData.Data.GetNumChallengesOfTypeActive(ChallengeRegistry.StartledSlotChallengeType);
        if (startledCount > 0)
        {
            ChallengeActivationUI.TryShowActivation(ChallengeRegistry.StartledSlotChallengeType);
            yield return ApplySlot(availableSlots, startledCount, StartledSlot.SlotType, slotRandom);
        }
    }

    private static IEnumerator ApplySlot(List<CardSlot> availableSlots, int count, SlotModificationManager.ModificationType slotType, System.Random random)
    {
        if (availableSlots == null || availableSlots.Count == 0 || count <= 0)
        {
            yield break;
        }

        // Shuffles by random sort keys and takes up to count slots; with count 3 and only 2 slots
        // left, both remaining slots are used.
        var selectedSlots = availableSlots
            .OrderBy(x => random.Next())
            .Take(count)
            .ToList();

        foreach (var slot in selectedSlots)
        {
            // Slots are hidden, modified after a pause, and then revealed one by one 0.05 seconds
            // apart.
            slot.SetShown(false);
        }

        yield return new WaitForSeconds(0.45f);

        foreach (var slot in selectedSlots)
        {
            yield return slot.SetSlotModification(slotType);
            if (!ModifiedSlots.Contains(slot))
            {
                ModifiedSlots.Add(slot);
            }
            // Removing the slot from the shared list keeps later challenge kinds off slots that
            // are already modified.
            availableSlots.Remove(slot);
        }

        foreach (var slot in selectedSlots)
        {
            slot.SetShown(true);
            yield return new WaitForSeconds(0.05f);
        }
    }
}
