/*
 * Swaps a card's base texture for a shared mythic background image, loaded lazily once. ID is
 * filled in by Plugin.Awake at registration.
 */
using DiskCardGame;
using GALROVIA.Pelt;
using InscryptionAPI.Card; 
using InscryptionAPI.Helpers;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.Pelt
{
    public class GalroViaMythBackground : CardAppearanceBehaviour
    {
        public static CardAppearanceBehaviour.Appearance ID;
        private static Texture2D BackgroundTexture;

        public override void ApplyAppearance()
        {
            if (BackgroundTexture == null)
            {
                BackgroundTexture = TextureHelper.GetImageAsTexture(
                    "GalroVia_Myth_Background.png",
                    FilterMode.Point
                );
            }
            // Only the render override changes; the CardInfo itself is left alone, so removing the
            // appearance brings back the normal base.
            Card.RenderInfo.baseTextureOverride = BackgroundTexture;
        }
    }
}
