/*
 * Makes Part1BossOpponent.HasGrizzlyGlitchPhase report true while Elephant Bosses is active. The
 * patch target is found by reflection, and the postfix only ever turns the result to true.
 */
using HarmonyLib;
using UnityEngine;
using DiskCardGame;

namespace PritaTor
{
    [HarmonyPatch]
    public static class ElephantGrizzlyPhasePatch
    {
        // manual target
        private static System.Reflection.MethodBase TargetMethod()
        {
            var method =
                typeof(Part1BossOpponent).GetMethod(
                    "HasGrizzlyGlitchPhase",
                    System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.Public |
                    System.Reflection.BindingFlags.NonPublic
                );

            if (method == null)
            {
                Plugin.Log.LogError("[GALROVIA Elephant] HasGrizzlyGlitchPhase NOT FOUND!");
            }

            // A missing method is logged, and its null is still returned to Harmony.
            return method;
        }

        [HarmonyPostfix]
        private static void HasGrizzlyGlitchPhasePostfix(ref bool __result)
        {
            if (AscensionSaveData.Data == null)
                return;

            bool active =
                AscensionSaveData.Data.ChallengeIsActive(
                    ChallengeRegistry.ElephantModeChallengeType
                );

            // Without the challenge, the original result stands; with it, false becomes true and
            // true is left unchanged.
            if (active)
                __result = true;
        }
    }
}
