/*
 * Builds the Balance ability and registers it with AbilityManager.Add, together with its icon and
 * BalanceBehaviour as the behaviour type. The returned FullAbility is kept in a static field, and
 * BalanceBehaviour reads its Id, so Init must run before any card with this ability is used.
 */
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Balance
{
    public static class BalanceAPI
    {
        /// <summary>
        /// Null until Init assigns it.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            var info = ScriptableObject.CreateInstance<DiskCardGame.AbilityInfo>();
            info.name = "Balance";
            info.rulebookName = "Balance";
            info.metaCategories = new System.Collections.Generic.List<DiskCardGame.AbilityMetaCategory>
            {
                DiskCardGame.AbilityMetaCategory.Part1Rulebook
            };
            info.powerLevel = 5;
            info.opponentUsable = false;
            info.canStack = false;

            var tex = TextureHelper.GetImageAsTexture(
                "GalroVia_Balance.png", FilterMode.Point);

            // The description is written through reflection to a non-public instance field; if
            // GetField finds no such field, the description is left unset and no exception is
            // thrown.
            var descField = typeof(DiskCardGame.AbilityInfo)
                .GetField("rulebookDescription",
                    System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.NonPublic);
            if (descField != null)
                descField.SetValue(info, "[creature] gives allies the higher stat and enemies the lower.");

            // Registers the ability under the "GALROVIA" prefix with the behaviour type that
            // implements it.
            ability = AbilityManager.Add("GALROVIA", info, typeof(BalanceBehaviour), tex);
        }
    }
}
