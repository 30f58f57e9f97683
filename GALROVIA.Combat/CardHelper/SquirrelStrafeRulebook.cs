/*
 * Finds SquirrelStrafe among the base-game abilities by its Ability value and edits its
 * AbilityInfo in place. Part1Rulebook and Part1Modular are added if missing, and canStack is
 * cleared.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections.Generic;

namespace GALROVIA.CardHelper
{
    public static class SquirrelStrafeRulebook
    {
        public static void Init()
        {
            AbilityManager.FullAbility full = null;

            foreach (AbilityManager.FullAbility candidate in AbilityManager.BaseGameAbilities)
            {
                if (candidate == null || candidate.Info == null)
                    continue;

                if (candidate.Info.ability == Ability.SquirrelStrafe)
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

            // Unlike the Sniper, Sentry and draw-sigil setups, this one sets opponentUsable to
            // false.
            info.opponentUsable = false;
            info.canStack = false;
        }
    }
}
