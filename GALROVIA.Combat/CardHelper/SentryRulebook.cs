/*
 * Finds the base-game ability whose AbilityInfo name is the string Sentry and edits it in place.
 * It adds Part1Rulebook and Part1Modular once each, makes the ability usable by the opponent and
 * clears canStack.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections.Generic;

namespace GALROVIA.CardHelper
{
    public static class SentryRulebook
    {
        public static void Init()
        {
            AbilityManager.FullAbility full = null;

            foreach (AbilityManager.FullAbility candidate in AbilityManager.BaseGameAbilities)
            {
                if (candidate == null || candidate.Info == null)
                    continue;

                // The match is on the name string, not an Ability value, so if no entry has this
                // name, Init returns without changing anything.
                if (candidate.Info.name == "Sentry")
                {
                    full = candidate;
                    break;
                }
            }

            if (full == null)
                return;

            AbilityInfo info = full.Info;

            if (info.metaCategories == null)
                info.metaCategories = new List<AbilityMetaCategory>();

            if (!info.metaCategories.Contains(AbilityMetaCategory.Part1Rulebook))
                info.metaCategories.Add(AbilityMetaCategory.Part1Rulebook);

            if (!info.metaCategories.Contains(AbilityMetaCategory.Part1Modular))
                info.metaCategories.Add(AbilityMetaCategory.Part1Modular);

            info.opponentUsable = true;
            info.canStack = false;
        }
    }
}
