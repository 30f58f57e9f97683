// Replacement of InscryptionAPI's starter deck registry: a registered deck is offered on the
// starter deck screen; its card names resolve through the game's card library.
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace InscryptionAPI.Ascension
{
    public static class StarterDeckManager
    {
        public class FullStarterDeck
        {
            public StarterDeckInfo Info;
            public int UnlockLevel;
            public List<string> CardNames;
        }

        public static readonly List<FullStarterDeck> NewDecks = new List<FullStarterDeck>();

        public static FullStarterDeck New(string guid, string title, string iconTexturePath, string[] cardNames, int unlockLevel = 0)
        {
            StarterDeckInfo info = ScriptableObject.CreateInstance<StarterDeckInfo>();
            info.name = guid + "_" + title;
            info.title = title;
            info.iconSprite = TextureHelper.ConvertTexture(TextureHelper.GetImageAsTexture(iconTexturePath));
            var deck = new FullStarterDeck { Info = info, UnlockLevel = unlockLevel, CardNames = cardNames.ToList() };
            NewDecks.Add(deck);
            return deck;
        }

        /// <summary>The deck list the game offers holds every registered deck, its cards looked up by name.</summary>
        [HarmonyPatch(typeof(StarterDecksUtil), nameof(StarterDecksUtil.GetInfo))]
        private static class DeckListPatch
        {
            private static void Prefix()
            {
                foreach (FullStarterDeck deck in NewDecks)
                {
                    deck.Info.cards = deck.CardNames.Select(CardLoader.GetCardByName).Where(c => c != null).ToList();
                    if (!StarterDecksUtil.AllData.Contains(deck.Info)) StarterDecksUtil.AllData.Add(deck.Info);
                }
            }
        }
    }
}
