/*
 * Shows one-time challenge dialogue when the deck review opens during an Ascension run intro. A
 * prefix and a postfix on RunIntroSequence bracket the intro with the shared InRunIntro flag. The
 * postfix wraps the returned coroutine, so the flag drops only after the whole intro finishes. The
 * deck-review postfix reads that flag and sets IntroDeckShown so it fires at most once per intro.
 * It then starts a coroutine that plays the activation and dialogue of each active starter
 * challenge in turn.
 */
using System.Collections;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace PritaTor
{
    // First-time dialogue for the starter-deck challenges.
    // Shown once per run intro, over the intro deck-review screen.
    [HarmonyPatch]
    public static class ChallengeIntroDialoguePatch
    {
        /// <summary>
        /// True from the start of RunIntroSequence until its wrapped coroutine runs out; a deck
        /// review opened outside that window is ignored.
        /// </summary>
        internal static bool InRunIntro = false;
        /// <summary>
        /// Reset at every intro start and set by the first qualifying deck review, so later reviews
        /// in the same intro show nothing.
        /// </summary>
        internal static bool IntroDeckShown = false;

        [HarmonyPatch(typeof(RunIntroSequencer), "RunIntroSequence")]
        [HarmonyPrefix]
        private static void RunIntroPrefix()
        {
            InRunIntro = true;
            IntroDeckShown = false;
        }

        [HarmonyPatch(typeof(RunIntroSequencer), "RunIntroSequence")]
        [HarmonyPostfix]
        private static void RunIntroPostfix(ref IEnumerator __result)
        {
            // With no coroutine to wrap, nothing would clear the flag later, so it is cleared
            // here.
            if (__result == null)
            {
                InRunIntro = false;
                return;
            }
            __result = WrapRunIntro(__result);
        }

        private static IEnumerator WrapRunIntro(IEnumerator original)
        {
            // Each yielded value passes through unchanged, so Unity runs the intro as before; the
            // flag is cleared only once MoveNext returns false.
            while (original.MoveNext())
                yield return original.Current;
            InRunIntro = false;
        }

        [HarmonyPatch(
            typeof(DeckReviewSequencer),
            "SetDeckReviewShown",
            new System.Type[] { typeof(bool), typeof(Transform), typeof(Vector3), typeof(bool), typeof(bool) }
        )]
        [HarmonyPostfix]
        private static void SetDeckReviewShownPostfix(DeckReviewSequencer __instance, bool shown)
        {
            if (!shown)
                return;
            if (!InRunIntro)
                return;
            if (!SaveFile.IsAscension)
                return;
            if (IntroDeckShown)
                return;
            // Set before the challenge checks, so in a run with none of the three challenges
            // active, later reviews in this intro also return here.
            IntroDeckShown = true;

            bool badThings = IsChallengeActive(ChallengeRegistry.BadThingsChallengeType);
            bool brokenStart = IsChallengeActive(ChallengeRegistry.BrokenStartChallengeType);
            bool dizzyStarters = IsChallengeActive(ChallengeRegistry.DizzyStartersChallengeType);

            if (!badThings && !brokenStart && !dizzyStarters)
                return;

            if (__instance == null)
                return;

            // The coroutine runs on the review sequencer, so Unity stops it if that object is
            // disabled or destroyed partway through.
            __instance.StartCoroutine(ShowIntroDialogues(badThings, brokenStart, dizzyStarters));
        }

        private static bool IsChallengeActive(AscensionChallenge challenge)
        {
            if (AscensionSaveData.Data == null)
                return false;
            return AscensionSaveData.Data.ChallengeIsActive(challenge);
        }

        private static IEnumerator ShowIntroDialogues(bool badThings, bool brokenStart, bool dizzyStarters)
        {
            // Yielding each nested IEnumerator waits for it to finish, so the dialogues play one
            // after another in this fixed order, after a 0.3 second pause.
            yield return new WaitForSeconds(0.3f);

            // Bad Things: a starter creature replaced with a Broken Pelt
            if (badThings)
            {
                ChallengeActivationUI.TryShowActivation(ChallengeRegistry.BadThingsChallengeType);
                yield return ChallengeDialogueManager.ShowFirstTime(
                    "Bad Things",
                    "Your creature has left you." +
                    "I kept this for you."
                );
            }

            // Broken Start: starter Pelt replaced with Broken Pelt
            if (brokenStart)
            {
                ChallengeActivationUI.TryShowActivation(ChallengeRegistry.BrokenStartChallengeType);
                yield return ChallengeDialogueManager.ShowFirstTime(
                    "Broken Start",
                    "Sorry,I don't have anything better." +
                    "Good luck."
                );
            }

            // Dizzy Starters: starter creatures get Random sigil
            if (dizzyStarters)
            {
                ChallengeActivationUI.TryShowActivation(ChallengeRegistry.DizzyStartersChallengeType);
                yield return ChallengeDialogueManager.ShowFirstTime(
                    "Dizzy Starters",
                    "They have all lost their sense of direction."
                );
            }
        }
    }
}
