/*
 * Registers the Holy pelt tier with the pelt API. It looks up the pelt card by name and offers a
 * pool of unlocked GBC-playable Nature cards, with a buy price of 11, a sell price of 1 and a
 * weight of 4. It is also sold by the trapper and has one trader line. Initialize is the entry
 * point, called from Plugin.Awake. A private helper reads the buy price back from the registered
 * data.
 */
using DiskCardGame;
using System.Collections.Generic;
using InscryptionAPI.Pelts;
using InscryptionAPI.Dialogue;
using GALROVIA.Pelt;


namespace GALROVIA.Pelt
{
	public static class HolyPelt
	{
		/// <summary>
		/// Same string as Plugin.HolyPeltName, which the hand check uses; the card must already be
		/// loaded when the lookup below runs.
		/// </summary>
		private const string HolyPeltName = "GALROVIA_HOLY_PELT";

		public static void Initialize()
		{
			RegisterHolyPelt();
		}

		// -----------------------------
		// Registration
		// -----------------------------
		private static void RegisterHolyPelt()
		{
			// The pelt's displayed card.
			CardInfo peltCard = CardLoader.GetCardByName(HolyPeltName);

			// The pool of cards offered for this pelt at the trader.
			System.Func<List<CardInfo>> baseCardSelector = () =>
			{
				// Wrapped in a lambda, so the unlock state is read each time the API asks for the
				// pool, not at registration.
				return CardLoader.GetUnlockedCards(CardMetaCategory.GBCPlayable, CardTemple.Nature);
			};

			PeltManager.PeltData data = PeltManager.New(
				_namespace: Plugin.PluginGuid,
				replacedCard: peltCard,
				baseCardSelector: baseCardSelector,
				buyPrice: 11,
				sellPrice: 1,
				weight: 4
			);
			data.peltTierName = "Holy";
			data.isSoldByTrapper = true;

			// Pelt-specific trader dialogue.
			DialogueManager.GenerateTraderPeltsEvent(
				peltId: Plugin.PluginGuid,
				data: data,
				dialogue: new List<CustomLine>
				{
					"Your creatures have all been driven wild by this."
				}
			);
		}

		// -----------------------------
		// Price / generation helpers
		// -----------------------------
		private static int GetHolyPeltPrice(SelectableCard card)
		{
			// Finds the registered Holy data by card name among every pelt at the trader, skipping
			// null entries.
			PeltManager.PeltData data = PeltManager.AllPeltsAvailableAtTrader()
				.Find(x => x != null && x.peltCardName == HolyPeltName);

			if (data != null)
				return data.BuyPrice;

			// Same value as the buyPrice given to PeltManager.New, so the result is 11 unless the
			// registered price was changed later.
			return 11;
		}
	}
}
