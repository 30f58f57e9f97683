/*
 * Two patches for Double Trial. One rewrites each totem bottom's ability to Double Strike after
 * the game assigns it. The other shows the challenge activation when the Part 1 opponent assembles
 * a totem. Both do nothing unless the challenge is active in the current save.
 */
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace PritaTor
{
    // Double Trial: every Totem bottom gets Ability.DoubleStrike.
    [HarmonyPatch(typeof(TotemsUtil), "AssignAbilityToBottom")]
    public static class DoubleTrialPatch
    {
        [HarmonyPostfix]
        public static void Postfix(TotemBottomData bottom)
        {
            if (bottom == null || bottom.effectParams == null)
                return;

            var data = AscensionSaveData.Data;
            if (data == null)
                return;

            if (!data.ChallengeIsActive(ChallengeRegistry.DoubleTrialChallengeType))
                return;

            // Runs after the original assignment and overwrites whatever ability it chose.
            bottom.effectParams.ability = Ability.DoubleStrike;
        }
    }

    // Shows the Double Trial activation whenever the opponent assembles a Totem.
    [HarmonyPatch(typeof(Part1Opponent), "AssembleTotem")]
    public static class DoubleTrialTotemPatch
    {
        [HarmonyPrefix]
        public static void Prefix(Part1Opponent __instance, TotemItemData totemData)
        {
            if (__instance == null)
                return;

            // Only proceed if the challenge is registered AND active.
            if (ChallengeRegistry.DoubleTrialChallenge == null || AscensionSaveData.Data == null)
                return;
            // Checks the info field for null first, so ChallengeIsActive is never asked about an
            // unregistered challenge.
            if (!AscensionSaveData.Data.ChallengeIsActive(ChallengeRegistry.DoubleTrialChallenge.challengeType))
                return;

            ChallengeActivationUI.TryShowActivation(ChallengeRegistry.DoubleTrialChallengeType);
        }
    }
}
