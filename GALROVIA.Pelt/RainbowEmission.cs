using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Pelt
{
    /// <summary>
    /// Makes the portrait glow in a colour that steps through the rainbow each time the appearance is
    /// applied.
    /// </summary>
    public class RainbowEmission : CardAppearanceBehaviour
    {
        public static CardAppearanceBehaviour.Appearance ID;
        private const int RainbowColours = 7;
        private int step;

        public override void ApplyAppearance()
        {
            Card.RenderInfo.forceEmissivePortrait = true;
            Card.RenderInfo.portraitColor = Color.HSVToRGB((float)step / RainbowColours, 1f, 1f);
            step = (step + 1) % RainbowColours;
        }
    }
}
