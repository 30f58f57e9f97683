// Stand-in for the card game's draw piles: the deck and the side deck the player draws from into
// the hand, the draw at the start of the player's turn (starvation once both are empty) and the
// opening hand.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    /// <summary>The cards of the run's deck left to draw in this battle, top first.</summary>
    public class Deck
    {
        public List<CardInfo> Cards { get; }
        public int CardsInDeck => Cards.Count;

        public Deck(IEnumerable<CardInfo> cards) { Cards = cards.ToList(); }

        /// <summary>Takes the given card, or else the top one, out of the deck.</summary>
        public CardInfo Draw(CardInfo specificCard = null)
        {
            CardInfo card = specificCard ?? Cards[0];
            Cards.Remove(card);
            return card;
        }
    }

    /// <summary>The pile of cards on the table; taking a card off its top only shows it.</summary>
    public class CardPile : MonoBehaviour
    {
        public void Draw() { }
    }

    public abstract class CardDrawPiles : Singleton<CardDrawPiles>
    {
        public Deck Deck { get; } = new Deck(RunState.Run.playerDeck.Cards);

        /// <summary>Nothing is left to draw.</summary>
        public virtual bool Exhausted => Deck.CardsInDeck == 0;

        /// <summary>The draw at the start of the player's turn: one card, while any is left; else starvation.</summary>
        public IEnumerator DrawPhaseSequence()
        {
            if (Exhausted)
            {
                yield return ExhaustedSequence();
                yield break;
            }
            yield return DrawTurnCard();
        }

        /// <summary>Nothing is left to draw: starvation comes, a Starvation card queued on the opponent's side.</summary>
        private IEnumerator ExhaustedSequence()
        {
            BoardManager board = Singleton<BoardManager>.Instance;
            CardSlot slot = board.OpponentSlotsCopy.FirstOrDefault(s => board.GetCardQueuedForSlot(s) == null);
            if (slot != null)
                yield return Singleton<TurnManager>.Instance.Opponent.QueueCard(CardLoader.Clone(CardLoader.GetCardByName("Starvation")), slot);
        }

        protected abstract IEnumerator DrawTurnCard();

        /// <summary>The given card, or else the top one, goes from the deck into the hand.</summary>
        public IEnumerator DrawCardFromDeck(CardInfo specificCard = null, Action<PlayableCard> cardDrawnCallback = null)
        {
            CardInfo info = Deck.Draw(specificCard);
            yield return Singleton<CardSpawner>.Instance.SpawnCardToHand(info, new List<CardModificationInfo>(), Vector3.zero, 0f, cardDrawnCallback);
        }
    }

    public class CardDrawPiles3D : CardDrawPiles
    {
        public static new CardDrawPiles3D Instance => Singleton<CardDrawPiles3D>.Instance;

        public CardPile Pile => GetComponent<CardPile>() ?? gameObject.AddComponent<CardPile>();

        /// <summary>The side deck: ten Squirrels, as a battle of the first act starts with.</summary>
        public List<CardInfo> SidePile { get; } = Enumerable.Range(0, 10).Select(_ => CardLoader.GetCardByName("Squirrel")).ToList();

        public override bool Exhausted => base.Exhausted && SidePile.Count == 0;

        /// <summary>The top card of the deck, or of the side deck once the deck is empty.</summary>
        protected override IEnumerator DrawTurnCard()
        {
            if (Deck.CardsInDeck == 0)
            {
                DrawFromSidePile();
                yield break;
            }
            Pile.Draw();
            yield return DrawCardFromDeck();
        }

        /// <summary>The player draws the top card of the side deck into the hand.</summary>
        public void DrawFromSidePile()
        {
            if (SidePile.Count == 0) return;
            CardInfo info = SidePile[0];
            SidePile.RemoveAt(0);
            StartCoroutine(Singleton<CardSpawner>.Instance.SpawnCardToHand(info));
        }

        /// <summary>The battle's first hand: three cards from the deck, then a side deck card.</summary>
        public IEnumerator DrawOpeningHand()
        {
            for (int i = 0; i < 3 && Deck.CardsInDeck > 0; i++)
            {
                Pile.Draw();
                yield return DrawCardFromDeck();
            }
            DrawFromSidePile();
        }
    }
}
