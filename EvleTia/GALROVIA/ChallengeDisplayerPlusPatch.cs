/*
 * Harmony prefix on ChallengeDisplayerPlus.DisplayText that puts the English "Incompatible with: "
 * note into Simplified or Traditional Chinese, keeping the listed challenge names.
 */
using HarmonyLib;
using InscryptionAPI.Ascension;
using System;

namespace GALROVIA
{
    [HarmonyPatch(typeof(ChallengeDisplayerPlus), "DisplayText")]
    public static class ChallengeDisplayerPlusPatch
    {
        private static void Prefix(ref string incompatibility)
        {
            if (string.IsNullOrEmpty(incompatibility)) return;

            const string prefix = "Incompatible with: ";
            if (!incompatibility.StartsWith(prefix)) return;

            // For "Incompatible with: A, B" this gives "A, B", which goes unchanged after the
            // Chinese lead-in.
            var challengeList = incompatibility.Substring(prefix.Length);

            // Only Simplified and Traditional Chinese get a rewrite; any other language keeps the
            // English note.
            if (Localization.CurrentLanguage == Language.ChineseSimplified)
                incompatibility = $"与以下挑战互斥：{challengeList}";
            else if (Localization.CurrentLanguage == Language.ChineseTraditional)
                incompatibility = $"與以下挑戰互斥：{challengeList}";
        }
    }
}
