/*
 * Switches a card's portrait between a normal and a lost-tail image, with the image names read
 * from the card's extended properties under the keys below. SwitchToLostTail and Reset both go
 * through SwitchPortrait, which loads the images, swaps the portrait and re-renders the card. A
 * missing key or a failed load leaves the current portrait in place.
 */
using System;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.CardHelper.Portrait
{
    public static class TailPortraitSwitch
    {
        /// <summary>
        /// Keys for image file names; the .png extension may be left off, and the emission keys are
        /// optional.
        /// </summary>
        private const string NORMAL =
            "GALROVIA.TailNormalPortrait";

        private const string NORMAL_EM =
            "GALROVIA.TailNormalEmission";

        private const string LOST =
            "GALROVIA.TailLostPortrait";

        private const string LOST_EM =
            "GALROVIA.TailLostEmission";

        public static void SwitchToLostTail(
            PlayableCard card)
        {
            SwitchPortrait(
                card,
                LOST,
                LOST_EM,
                "断尾");
        }

        public static void Reset(
            PlayableCard card)
        {
            SwitchPortrait(
                card,
                NORMAL,
                NORMAL_EM,
                "普通");
        }

        private static void SwitchPortrait(
            PlayableCard card,
            string portraitKey,
            string emissionKey,
            string stateName)
        {
            if (card == null || card.Info == null)
            {
                return;
            }

            // The portrait name is checked first, so the emission key is only read when a portrait
            // is configured.
            string portraitName =
                card.Info.GetExtendedProperty(portraitKey);

            if (string.IsNullOrWhiteSpace(
                portraitName))
            {
                return;
            }

            string emissionName =
                card.Info.GetExtendedProperty(emissionKey);

            Sprite portrait =
                LoadPortrait(
                    portraitName,
                    emissionName);

            if (portrait == null)
            {
                return;
            }

            // The card is re-rendered at once so the new portrait shows without waiting for
            // another render.
            card.SwitchToPortrait(portrait);
            card.RenderCard();
        }

        /// <summary>
        /// Logs nothing: a throw or a null portrait texture returns null. Any error while loading
        /// or registering the emission is swallowed, which leaves the portrait without emission.
        /// </summary>
        private static Sprite LoadPortrait(
            string portraitName,
            string emissionName)
        {
            portraitName =
                Normalize(portraitName);

            Texture2D texture;

            try
            {
                texture =
                    TextureHelper
                        .GetImageAsTexture(
                            portraitName,
                            FilterMode.Point);
            }
            catch (Exception)
            {
                return null;
            }

            if (texture == null)
            {
                return null;
            }

            Sprite sprite =
                Sprite.Create(
                    texture,
                    new Rect(
                        0,
                        0,
                        texture.width,
                        texture.height),
                    new Vector2(
                        0.5f,
                        0.5f));

            sprite.name = portraitName;

            if (!string.IsNullOrWhiteSpace(
                emissionName))
            {
                emissionName =
                    Normalize(emissionName);

                try
                {
                    Texture2D emissionTexture =
                        TextureHelper
                            .GetImageAsTexture(
                                emissionName,
                                FilterMode.Point);

                    if (emissionTexture != null)
                    {
                        Sprite emission =
                            Sprite.Create(
                                emissionTexture,
                                new Rect(
                                    0,
                                    0,
                                    emissionTexture.width,
                                    emissionTexture.height),
                                new Vector2(
                                    0.5f,
                                    0.5f));

                        emission.name = emissionName;

                        TextureHelper
                            .RegisterEmissionForSprite(
                                sprite,
                                emission);
                    }
                }
                catch (Exception)
                {
                }
            }

            return sprite;
        }

        /// <summary>
        /// Appends .png unless the name already ends with it in any letter case, without trimming:
        /// 'tail_lost' becomes 'tail_lost.png'. Blank input is returned unchanged.
        /// </summary>
        private static string Normalize(
            string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return name;
            }

            if (!name.EndsWith(
                ".png",
                StringComparison.OrdinalIgnoreCase))
            {
                return name + ".png";
            }

            return name;
        }
    }
}
