// Replacement of InscryptionAPI's card registry (CardManager) and card extension properties.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace InscryptionAPI.Card
{
    public static class CardManager
    {
        private static List<CardInfo> baseGameCards;

        public static List<CardInfo> BaseGameCards => baseGameCards ??= CardLoader.AllData.ToList();

        public static readonly List<CardInfo> NewCards = new List<CardInfo>();

        /// <summary>Runs over the whole card list each time it is built.</summary>
        public static event Func<List<CardInfo>, List<CardInfo>> ModifyCardList;

        /// <summary>
        /// This stub ignores modPrefix and adds the card unchanged; the real CardManager.Add stores
        /// the prefix on the card and puts it in front of the card's name when the name lacks it.
        /// </summary>
        public static void Add(string modPrefix, CardInfo info)
        {
            NewCards.Add(info);
            SyncCardList();
        }

        /// <summary>Builds the game's card list: vanilla and added cards, through every ModifyCardList handler.</summary>
        public static void SyncCardList()
        {
            List<CardInfo> cards = BaseGameCards.Concat(NewCards).ToList();
            if (ModifyCardList != null)
                foreach (Func<List<CardInfo>, List<CardInfo>> handler in ModifyCardList.GetInvocationList())
                    cards = handler(cards);
            CardLoader.AllData = cards;
        }

        [HarmonyPatch(typeof(LoadingScreenManager), nameof(LoadingScreenManager.LoadGameData))]
        private static class LoadPatch
        {
            private static void Prefix() => SyncCardList();
        }
    }

    public static class CardExtensions
    {
        private static readonly ConditionalWeakTable<CardInfo, Dictionary<string, string>> properties = new ConditionalWeakTable<CardInfo, Dictionary<string, string>>();

        private static Dictionary<string, string> Of(CardInfo info) => properties.GetValue(info, _ => new Dictionary<string, string>());

        public static string GetExtendedProperty(this CardInfo info, string propertyName)
            => info != null && Of(info).TryGetValue(propertyName, out string v) ? v : null;

        public static CardInfo SetExtendedProperty(this CardInfo info, string propertyName, object value)
        {
            Of(info)[propertyName] = value?.ToString();
            return info;
        }

        /// <summary>Gives the card a new portrait that glows with the emission.</summary>
        public static void SetPortrait(this CardInfo info, Texture2D portrait, Texture2D emission)
        {
            info.portraitTex = portrait;
            TextureHelper.RegisterEmission(portrait, emission);
        }

        /// <summary>A copy of a card carries its extension properties.</summary>
        [HarmonyPatch(typeof(CardInfo), nameof(CardInfo.Clone))]
        private static class ClonePatch
        {
            private static void Postfix(CardInfo __instance, object __result)
            {
                if (__result is CardInfo copy)
                    foreach (var kv in Of(__instance)) Of(copy)[kv.Key] = kv.Value;
            }
        }
    }
}
