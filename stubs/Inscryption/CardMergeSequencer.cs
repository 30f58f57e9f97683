// Stand-in for the card game's sacrifice stone, where one deck card is sacrificed to give its
// sigils to another.
using System.Collections.Generic;
using System.Linq;

namespace DiskCardGame
{
    public class CardMergeSequencer : ManagedBehaviour
    {
        /// <summary>The deck's cards that may be laid on the stone as the sacrifice.</summary>
        public List<CardInfo> GetValidCardsForSacrifice() => RunState.Run.playerDeck.Cards.Where(c => c.Sacrificable).ToList();
    }
}
