/*
 * Sets up the Pure pelt: it registers the pelt with the trapper, generates the trader's dialogue
 * event for it, and installs a hook that renames cards offered at the trader. The pelt card is
 * fetched by name when Initialize runs, so that card must already be loaded by then.
 */
using DiskCardGame;
using System.Collections.Generic;
using InscryptionAPI.Dialogue;
using InscryptionAPI.Pelts;
using InscryptionAPI.Pelts.Extensions;

namespace GALROVIA.Pelt
{
    /// <summary>
    /// The Pure pelt: registered like the Holy pelt, and each card offered for it is named "Pure ...".
    /// </summary>
    public static class PurePelt
    {
        private const string PurePeltName = "GALROVIA_PURE_PELT";

        public static void Initialize()
        {
            // The card pool is passed as a delegate, so the unlocked cards are not read at this
            // point.
            PeltManager.PeltData data = PeltManager.New(Plugin.PluginGuid, CardLoader.GetCardByName(PurePeltName),
                () => CardLoader.GetUnlockedCards(CardMetaCategory.GBCPlayable, CardTemple.Nature), 11, 1, 4);
            data.peltTierName = "Pure";
            data.isSoldByTrapper = true;

            DialogueManager.GenerateTraderPeltsEvent(Plugin.PluginGuid, data,
                new List<CustomLine> { "Your creatures are purged of impurity and grow stronger." });
            data.SetModifyCardChoiceAtTrader(NamePureCard);
        }

        private static void NamePureCard(CardInfo cardInfo)
        {
            string name = string.Format(Localization.Translate("Pure {0}"), cardInfo.DisplayedNameLocalized);
            cardInfo.Mods.Add(new CardModificationInfo { nameReplacement = name });
        }
    }
}
