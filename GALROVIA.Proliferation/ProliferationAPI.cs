/*
 * Builds and registers the Proliferation ability with the InscryptionAPI ability manager. It loads
 * the card art and pixel icon from image files and keeps the returned registration so the
 * behaviour class can report its ability id.
 */
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using System.Collections.Generic;

namespace GALROVIA.Proliferation
{
    public static class ProliferationAPI
    {
        /// <summary>
        /// Set once by Init; ProliferationBehaviour.Ability reads its Id, so Init must run before
        /// any card with this ability is used.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Proliferation";
            info.rulebookName = "Proliferation";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            info.powerLevel = 5;
            info.opponentUsable = true;
            info.canStack = false;

            Texture art = TextureHelper.GetImageAsTexture("GalroVia_Proliferation.png");
            Texture2D pixelIcon = TextureHelper.GetImageAsTexture("GalroVia_Proliferation_px.png");
            // The sprite covers the whole pixel texture with a centred pivot.
            info.pixelIcon = Sprite.Create(
                pixelIcon,
                new Rect(0, 0, pixelIcon.width, pixelIcon.height),
                new Vector2(0.5f, 0.5f));

            // The description goes by reflection into a non-public instance field; if that field
            // is not found, the text is skipped silently and registration still goes ahead.
            FieldInfo textField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
            if (textField != null)
            {
                textField.SetValue(info, "When [creature] takes damage, a 1/1 copy of it is created in the owner's hand for 2 Bone.");
            }

            // Registered under the GALROVIA prefix, with ProliferationBehaviour as the component
            // that runs the ability.
            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(ProliferationBehaviour),
                art
            );
        }
    }
}
