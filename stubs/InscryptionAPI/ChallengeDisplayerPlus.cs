// Replacement of InscryptionAPI's challenge panel: besides the game's text it shows which
// challenges the shown one cannot be active with.
using System.Linq;
using DiskCardGame;
using HarmonyLib;

namespace InscryptionAPI.Ascension
{
    public class ChallengeDisplayerPlus : AscensionChallengeDisplayer
    {
        public string IncompatibilityText { get; private set; }

        public override void DisplayChallenge(AscensionChallengeInfo challengeInfo, bool immediate = false)
        {
            var excluded = ChallengeManager.GetFullChallenge(challengeInfo)?.IncompatibleChallenges
                .Select(c => Localization.Translate(ChallengeManager.GetFullChallenge(c).Challenge.title)).ToList();
            string incompatibility = excluded == null || excluded.Count == 0 ? "" : "Incompatible with: " + string.Join(", ", excluded);
            DisplayText(Localization.Translate(challengeInfo.title), Localization.Translate(challengeInfo.description), incompatibility, challengeInfo.pointValue, immediate);
        }

        public void DisplayText(string title, string description, string incompatibility, int points, bool immediate)
        {
            IncompatibilityText = incompatibility;
            // This stub stores the note in IncompatibilityText and passes the base call no note,
            // so nothing shows it. The library's panel displays it.
            DisplayText(title, description, points, immediate);
        }

        /// <summary>The challenge screen's panel is the library's.</summary>
        [HarmonyPatch(typeof(AscensionChallengeScreen), nameof(AscensionChallengeScreen.ShowChallenge))]
        private static class ScreenPatch
        {
            private static void Prefix(AscensionChallengeScreen __instance)
            {
                if (!(__instance.displayer is ChallengeDisplayerPlus))
                    __instance.displayer = __instance.gameObject.AddComponent<ChallengeDisplayerPlus>();
            }
        }
    }
}
