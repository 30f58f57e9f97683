/*
 * Replaces cards in a new Ascension starter deck with the broken pelt card while the bad-things
 * challenge is active, as a Harmony prefix that runs before AscensionSaveData.NewRun sees the
 * deck. Each active copy of the challenge swaps one card, up to the number of non-pelt cards in
 * the deck. Each swap picks a different card at random.
 */
using DiskCardGame;
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PritaTor
{
    [HarmonyPatch(typeof(AscensionSaveData), nameof(AscensionSaveData.NewRun))]
    public static class BadThingsChallengePatch
    {
        private const string BrokenPeltName = "GALROVIA_BROKEN_PELT";

        [HarmonyPrefix]
        private static void Prefix(List<CardInfo> starterDeck)
        {
            if (!SaveFile.IsAscension)
                return;

            if (starterDeck == null || starterDeck.Count == 0)
                return;

            int challengeCount =
                AscensionSaveData.Data.GetNumChallengesOfTypeActive(
                    ChallengeRegistry.BadThingsChallengeType);

            if (challengeCount <= 0)
                return;

            CardInfo brokenPelt = CardLoader.GetCardByName(BrokenPeltName);

            List<CardInfo> candidates = starterDeck
                .Where(card =>
                    card != null &&
                    !card.HasTrait(Trait.Pelt) &&
                    card.name != BrokenPeltName)
                .ToList();

            if (candidates.Count == 0)
                return;

            // Example: three active copies and a deck with two non-pelt cards replace both cards,
            // not three.
            int replaceCount = Math.Min(challengeCount, candidates.Count);

            for (int i = 0; i < replaceCount; i++)
            {
                int candidateIndex = UnityEngine.Random.Range(0, candidates.Count);

                CardInfo selectedCard = candidates[candidateIndex];

                if (selectedCard == null)
                    continue;

                // The deck slot is found by reference, so the list is edited in place before
                // NewRun uses it.
                int deckIndex = starterDeck.IndexOf(selectedCard);

                if (deckIndex < 0)
                    continue;

                starterDeck[deckIndex] = brokenPelt;

                // Prevent the same card from being replaced twice.
                candidates.RemoveAt(candidateIndex);
            }
        }
    }
}
