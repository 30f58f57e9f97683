/*
 * Replaces the starting deck's hare pelts with a broken pelt while a new ascension run is being
 * built. The NewRun prefix loads a shared counter with the number of active broken-start
 * challenges. While that counter is positive, the GetCardByName prefix rewrites each "PeltHare"
 * lookup to the broken pelt. The NewRun postfix then clears the counter, so lookups made outside
 * run creation are not touched.
 */
using System;
using DiskCardGame;
using HarmonyLib;

namespace PritaTor;

public static class BrokenStartPatch
{
    private const string BrokenPeltName = "GALROVIA_BROKEN_PELT";
    /// <summary>
    /// Shared by both nested patches; it is positive only between the NewRun prefix and postfix.
    /// </summary>
    private static int remainingReplacements;

    [HarmonyPatch(typeof(AscensionSaveData), "NewRun", new Type[] { typeof(System.Collections.Generic.List<CardInfo>) })]
    private static class NewRunPatch
    {
        [HarmonyPrefix]
        private static void Prefix(AscensionSaveData __instance)
        {
            // Reset before the early returns, so a skipped run never inherits a count left from an
            // earlier one.
            remainingReplacements = 0;
            if (__instance == null)
            {
                return;
            }

            if (!SaveFile.IsAscension)
            {
                return;
            }

            int challengeCount = __instance.GetNumChallengesOfTypeActive(ChallengeRegistry.BrokenStartChallengeType);
            if (challengeCount <= 0)
            {
                return;
            }

            remainingReplacements = challengeCount;
        }

        [HarmonyPostfix]
        private static void Postfix()
        {
            remainingReplacements = 0;
        }
    }

    [HarmonyPatch(typeof(CardLoader), "GetCardByName", new Type[] { typeof(string) })]
    private static class GetCardByNamePatch
    {
        [HarmonyPrefix]
        private static bool Prefix(ref string name)
        {
            if (remainingReplacements <= 0)
            {
                return true;
            }

            if (name != "PeltHare")
            {
                return true;
            }

            name = BrokenPeltName;
            // With two challenges active, the first two PeltHare lookups become broken pelts and a
            // third returns a normal hare.
            remainingReplacements--;
            return true;
        }
    }
}
