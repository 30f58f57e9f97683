using DiskCardGame;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Pelt
{
    /// <summary>
    /// Gives the card the sacred silver background.
    /// </summary>
    public class SacredSilver : CardAppearanceBehaviour
    {
        public static CardAppearanceBehaviour.Appearance ID;
        private static Texture2D SilverTexture;

        public override void ApplyAppearance()
        {
            // Loaded once, on first use, and shared by every card with this appearance.
            SilverTexture ??= TextureHelper.GetImageAsTexture("GalroVia_Sacred_Silver_Background.png", FilterMode.Point);
            Card.RenderInfo.baseTextureOverride = SilverTexture;
        }
    }
}
