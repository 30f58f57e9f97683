/*
 * Declares four pairs of challenges that cannot be chosen together. Each pair is registered in
 * both directions through the InscryptionAPI ChallengeManager.
 */
using DiskCardGame;
using InscryptionAPI.Ascension;
using UnityEngine;

namespace PritaTor
{
    public static class ChallengeIncompatibilities
    {
        public static void RegisterAll()
        {
            // Calls that pass a built-in AscensionChallenge use the first overload; calls with two
            // registry entries use the second.
            RegisterMutual(ChallengeRegistry.ElephantModeChallenge, AscensionChallenge.StartingDamage);
            RegisterMutual(ChallengeRegistry.BadThingsChallenge, ChallengeRegistry.DizzyStartersChallenge);
            RegisterMutual(ChallengeRegistry.BadThingsChallenge, AscensionChallenge.CardsConsumedOnDeath);
            RegisterMutual(ChallengeRegistry.FireOfFamineChallenge, ChallengeRegistry.NoSurvivorsChallenge);
        }

        /// <summary>
        /// A null custom challenge skips both registrations; the built-in side is passed as its
        /// enum value.
        /// </summary>
        private static void RegisterMutual(AscensionChallengeInfo customChallenge, AscensionChallenge vanillaChallenge)
        {
            if (customChallenge == null)
            {
                return;
            }
            ChallengeManager.GetFullChallenge(customChallenge).SetIncompatibleChallengeGetterStatic(vanillaChallenge);
            ChallengeManager.GetFullChallenge(vanillaChallenge).SetIncompatibleChallengeGetterStatic(customChallenge.challengeType);
        }

        /// <summary>
        /// Both must be non-null, or neither side is registered.
        /// </summary>
        private static void RegisterMutual(AscensionChallengeInfo first, AscensionChallengeInfo second)
        {
            if (first == null || second == null)
            {
                return;
            }
            ChallengeManager.GetFullChallenge(first).SetIncompatibleChallengeGetterStatic(second.challengeType);
            ChallengeManager.GetFullChallenge(second).SetIncompatibleChallengeGetterStatic(first.challengeType);
        }
    }
}
