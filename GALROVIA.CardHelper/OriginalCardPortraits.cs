/*
 * Replaces the portrait and emission art of existing cards, found by name, whenever the API builds
 * its card list. Init subscribes ModifyCards to CardManager.ModifyCardList once. On each list
 * build, ModifyCards walks the PortraitConfigs table, finds the matching card, loads both images
 * with point filtering and applies them. It logs and skips any entry whose card or either image is
 * missing.
 */
using BepInEx;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.CardHelper
{
    public static class OriginalCardPortraits
    {
        private class PortraitConfig
        {
            public string CardName;
            public string TextureName;
            public string EmissionTextureName;

            public PortraitConfig(string cardName, string textureName, string emissionTextureName)
            {
                CardName = cardName;
                TextureName = textureName;
                EmissionTextureName = emissionTextureName;
            }
        }

        /// <summary>
        /// Each entry pairs a card's internal name with a portrait image and an emission image;
        /// restyling another card means adding an entry here.
        /// </summary>
        private static readonly PortraitConfig[] PortraitConfigs =
        {
            new PortraitConfig(
                cardName: "SquirrelBall",
                textureName: "SquirrelBall.png",
                emissionTextureName: "SquirrelBall_em.png"),
        };

        private static bool initialized;

        public static void Init()
        {
            // The flag keeps a second Init from subscribing again, which would run ModifyCards
            // twice per list build.
            if (initialized) return;
            initialized = true;
            CardManager.ModifyCardList += ModifyCards;
        }

        private static List<CardInfo> ModifyCards(List<CardInfo> cards)
        {
            foreach (var config in PortraitConfigs)
            {
                // Matches on CardInfo.name, so only the first card with exactly that name is
                // changed.
                CardInfo card = cards.Find(x =>
                    x != null &&
                    x.name == config.CardName);

                if (card == null)
                {
                    Debug.LogWarning("[GALROVIA] 找不到原版卡牌：" + config.CardName);
                    continue;
                }

                Texture2D portraitTexture =
                    TextureHelper.GetImageAsTexture(
                        config.TextureName,
                        FilterMode.Point);

                Texture2D emissionTexture =
                    TextureHelper.GetImageAsTexture(
                        config.EmissionTextureName,
                        FilterMode.Point);

                // Both images are required; if only one loads, the card keeps its current art.
                if (portraitTexture == null || emissionTexture == null)
                {
                    Debug.LogError("[GALROVIA] 卡图加载失败：" +
                        config.CardName);
                    continue;
                }

                card.SetPortrait(
                    portraitTexture,
                    emissionTexture);
            }

            // The same list is returned, with the matched CardInfo objects changed in place.
            return cards;
        }
    }
}
