// Replacement of InscryptionAPI's pelt registry: a registered pelt is at the trader, who trades it
// for its own card choices, each passed through the pelt's modifier.
using System;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;

namespace InscryptionAPI.Pelts
{
    public static class PeltManager
    {
        public class PeltData
        {
            public string pluginGuid;
            public string peltCardName;
            public string peltTierName;
            public bool isSoldByTrapper = true;
            public int baseBuyPrice;
            public int baseSellPrice;
            public int weight;
            public Func<List<CardInfo>> CardChoices;
            internal Action<CardInfo> ModifyCardChoiceAtTrader;

            public int BuyPrice => baseBuyPrice;
        }

        public static readonly List<PeltData> NewPelts = new List<PeltData>();

        public static PeltData New(string _namespace, CardInfo replacedCard, Func<List<CardInfo>> baseCardSelector, int buyPrice, int sellPrice, int weight)
        {
            var data = new PeltData
            {
                pluginGuid = _namespace,
                peltCardName = replacedCard.name,
                CardChoices = baseCardSelector,
                baseBuyPrice = buyPrice,
                baseSellPrice = sellPrice,
                weight = weight
            };
            NewPelts.Add(data);
            return data;
        }

        public static List<PeltData> AllPeltsAvailableAtTrader() => new List<PeltData>(NewPelts);

        private static PeltData Find(CardInfo pelt) => NewPelts.Find(p => p.peltCardName == pelt?.name);

        /// <summary>A registered pelt is traded for its own card choices.</summary>
        [HarmonyPatch(typeof(TradePeltsSequencer), nameof(TradePeltsSequencer.GetTradePool))]
        private static class TradePoolPatch
        {
            private static bool Prefix(CardInfo pelt, ref List<CardInfo> __result)
            {
                PeltData data = Find(pelt);
                if (data == null) return true;
                __result = data.CardChoices();
                return false;
            }
        }

        /// <summary>Each card offered for a registered pelt goes through the pelt's modifier.</summary>
        [HarmonyPatch(typeof(TradePeltsSequencer), nameof(TradePeltsSequencer.GetTradeCardInfos))]
        private static class TradeOffersPatch
        {
            private static void Postfix(CardInfo pelt, List<CardInfo> __result)
            {
                Action<CardInfo> modify = Find(pelt)?.ModifyCardChoiceAtTrader;
                if (modify != null) __result.ForEach(modify);
            }
        }
    }
}

namespace InscryptionAPI.Pelts.Extensions
{
    public static class PeltExtensions
    {
        /// <summary>Sets what is done to each card the trader offers for this pelt.</summary>
        public static PeltManager.PeltData SetModifyCardChoiceAtTrader(this PeltManager.PeltData data, Action<CardInfo> modify)
        {
            data.ModifyCardChoiceAtTrader = modify;
            return data;
        }
    }
}
