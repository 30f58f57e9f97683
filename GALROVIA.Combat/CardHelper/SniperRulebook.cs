/*
 * Looks up the base-game ability named Sniper and edits its AbilityInfo in place. It adds the
 * Part1Rulebook and Part1Modular categories if they are absent, makes the ability usable by the
 * opponent and turns off stacking.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections.Generic;

namespace GALROVIA.CardHelper
{
    public static class SniperRulebook
    {
        public static void Init()
        {
            AbilityManager.FullAbility full = null;

            foreach (AbilityManager.FullAbility candidate in AbilityManager.BaseGameAbilities)
            {
                if (candidate == null || candidate.Info == null)
                    continue;

                // The lookup is by name string; when nothing matches, full stays null and the
                // method returns, leaving every ability untouched.
                if (candidate.Info.name == "Sniper")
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
