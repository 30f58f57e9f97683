/*
 * Lets the opponent use four base-game draw sigils. Init passes each Ability value to EnableEnemy,
 * which finds that sigil's entry in the API's base-game list and edits its shared AbilityInfo in
 * place: Part1Modular is added once, opponentUsable is set and canStack is cleared.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections.Generic;

namespace GALROVIA.CardHelper
{
    public static class EnemyDrawSigils
    {
        public static void Init()
        {
            // Draw 类能力也给敌方用：DrawCopy / DrawCopyOnDeath / BeesOnHit / DrawRabbits
            EnableEnemy(Ability.DrawCopy);
            EnableEnemy(Ability.DrawCopyOnDeath);
            EnableEnemy(Ability.BeesOnHit);
            EnableEnemy(Ability.DrawRabbits);
        }

        /// <summary>
        /// A value with no matching entry is skipped without error, and a second call adds no
        /// duplicate category.
        /// </summary>
        private static void EnableEnemy(Ability ability)
        {
            AbilityManager.FullAbility full = null;

            foreach (AbilityManager.FullAbility candidate in AbilityManager.BaseGameAbilities)
            {
                if (candidate == null || candidate.Info == null)
                    continue;

                if (candidate.Info.ability == ability)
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

            if (!info.metaCategories.Contains(AbilityMetaCategory.Part1Modular))
                info.metaCategories.Add(AbilityMetaCategory.Part1Modular);

            info.opponentUsable = true;
            info.canStack = false;
        }
    }
}
