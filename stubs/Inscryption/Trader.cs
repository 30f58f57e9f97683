// Stand-in for the card game's trader: for a pelt the player brings, he lays out cards to trade for it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public class TradePeltsSequencer : Singleton<TradePeltsSequencer>
    {
        /// <summary>How many cards the trader lays out for one pelt.</summary>
        public const int CardsPerPelt = 4;

        /// <summary>The cards offered for the pelt: copies of different random cards of its pool.</summary>
        public List<CardInfo> GetTradeCardInfos(CardInfo pelt)
            => GetTradePool(pelt).OrderBy(_ => Random.value).Take(CardsPerPelt).Select(CardLoader.Clone).ToList();

        /// <summary>The cards a pelt can be traded for: the trader-offer cards.</summary>
        public List<CardInfo> GetTradePool(CardInfo pelt) => CardLoader.GetUnlockedCards(CardMetaCategory.TraderOffer, CardTemple.Nature);
    }
}
