// Stand-in for the card game's board: four player and four opponent slots facing each other,
// placing cards (with the resolve and assigned-to-slot triggers), the hand, the draw piles, bones and views.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public class CardSlot : MonoBehaviour
    {
        public PlayableCard Card { get; set; }
        public CardSlot opposingSlot;
        public int Index { get; internal set; }
        public bool IsPlayerSlot { get; internal set; }
        /// <summary>Shows or hides the slot; nothing here draws it.</summary>
        public void SetShown(bool shown) { }
    }

    public enum View { Default, DefaultCentered, Board, BoardAlternate1, Hand, Deck, Consumables, Sacrifice, MapDefault, Scales, Candles, OpponentQueue, CardMergeSlots }

    public enum ViewLockState { Unlocked, Locked }

    public class ViewController
    {
        public ViewLockState LockState { get; set; }
    }

    /// <summary>The camera: it only remembers which view it shows.</summary>
    public class ViewManager : Singleton<ViewManager>
    {
        public View CurrentView { get; private set; } = View.Default;
        public ViewController Controller { get; } = new ViewController();

        public void SwitchToView(View view, bool instant = false, bool lockAfter = false)
        {
            CurrentView = view;
            if (lockAfter) Controller.LockState = ViewLockState.Locked;
        }
    }

    public abstract class BoardManager : Singleton<BoardManager>
    {
        protected readonly List<CardSlot> playerSlots = new List<CardSlot>();
        protected readonly List<CardSlot> opponentSlots = new List<CardSlot>();

        public virtual View CombatView => View.Board;
        public virtual View QueueView => View.OpponentQueue;
        public virtual View DefaultView => View.Default;

        public List<CardSlot> PlayerSlotsCopy => new List<CardSlot>(playerSlots);
        public List<CardSlot> OpponentSlotsCopy => new List<CardSlot>(opponentSlots);
        public List<CardSlot> AllSlotsCopy => playerSlots.Concat(opponentSlots).ToList();
        public List<PlayableCard> CardsOnBoard => AllSlotsCopy.Where(s => s.Card != null).Select(s => s.Card).ToList();

        protected override void Awake()
        {
            base.Awake();
            for (int i = 0; i < 4; i++)
            {
                playerSlots.Add(NewSlot(i, true));
                opponentSlots.Add(NewSlot(i, false));
            }
            for (int i = 0; i < 4; i++)
            {
                playerSlots[i].opposingSlot = opponentSlots[i];
                opponentSlots[i].opposingSlot = playerSlots[i];
            }
        }

        private CardSlot NewSlot(int index, bool player)
        {
            var go = new GameObject((player ? "PlayerSlot" : "OpponentSlot") + index);
            go.transform.SetParent(transform);
            go.transform.position = new Vector3(index * 1.5f, 0f, player ? 0f : 2f);
            CardSlot s = go.AddComponent<CardSlot>();
            s.Index = index;
            s.IsPlayerSlot = player;
            return s;
        }

        public List<CardSlot> GetSlots(bool getPlayerSlots) => getPlayerSlots ? PlayerSlotsCopy : OpponentSlotsCopy;

        /// <summary>The neighbouring slot on the same side, or null at the row's edge.</summary>
        public CardSlot GetAdjacent(CardSlot slot, bool adjacentOnLeft)
        {
            List<CardSlot> row = slot.IsPlayerSlot ? playerSlots : opponentSlots;
            int i = row.IndexOf(slot) + (adjacentOnLeft ? -1 : 1);
            return i >= 0 && i < row.Count ? row[i] : null;
        }

        /// <summary>Puts the card into the slot (moving it out of its old one) and fires OtherCardAssignedToSlot
        /// (at the slots' behaviours too).</summary>
        public IEnumerator AssignCardToSlot(PlayableCard card, CardSlot slot, float transitionDuration = 0.1f, Action tweenCompleteCallback = null, bool resolveTriggers = true)
        {
            if (card.Slot != null && card.Slot.Card == card) card.Slot.Card = null;
            slot.Card = card;
            card.SetSlot(slot);
            card.OpponentCard = !slot.IsPlayerSlot;
            card.transform.SetParent(slot.transform);
            card.transform.position = slot.transform.position;
            card.UpdateFaceUpOnBoardEffects();
            tweenCompleteCallback?.Invoke();
            // The card is placed in the slot at once, and the coroutine only waits out
            // transitionDuration, whereas in the game the card is tweened into place over that
            // time.
            yield return new WaitForSeconds(transitionDuration);
            if (!resolveTriggers) yield break;
            yield return Singleton<GlobalTriggerHandler>.Instance.TriggerNonCardReceivers(true, Trigger.OtherCardAssignedToSlot, card);
            yield return Singleton<GlobalTriggerHandler>.Instance.TriggerCardsOnBoard(Trigger.OtherCardAssignedToSlot, false, card);
        }

        /// <summary>Places a card onto the board: it leaves the hand, takes the slot, then resolves.</summary>
        public IEnumerator ResolveCardOnBoard(PlayableCard card, CardSlot slot, float tweenLength = 0.1f, Action landOnBoardCallback = null, bool resolveTriggers = true)
        {
            Singleton<PlayerHand>.Instance.RemoveCardFromHand(card);
            yield return AssignCardToSlot(card, slot, tweenLength, landOnBoardCallback, resolveTriggers);
            if (!resolveTriggers) yield break;
            if (card.TriggerHandler.RespondsToTrigger(Trigger.ResolveOnBoard))
                yield return card.TriggerHandler.OnTrigger(Trigger.ResolveOnBoard);
            foreach (PlayableCard other in CardsOnBoard.Where(c => c != card).ToList())
            {
                if (other && other.TriggerHandler.RespondsToTrigger(Trigger.OtherCardResolve, card))
                    yield return other.TriggerHandler.OnTrigger(Trigger.OtherCardResolve, card);
            }
        }

        public IEnumerator CreateCardInSlot(CardInfo info, CardSlot slot, float transitionLength = 0.1f, bool resolveTriggers = true)
        {
            PlayableCard card = CardSpawner.SpawnPlayableCard(info);
            yield return ResolveCardOnBoard(card, slot, transitionLength, null, resolveTriggers);
        }

        public PlayableCard GetCardQueuedForSlot(CardSlot slot) => Singleton<TurnManager>.Instance.Opponent.Queue.FirstOrDefault(c => c && c.QueuedSlot == slot);
    }

    public class BoardManager3D : BoardManager { }

    public class PlayerHand : Singleton<PlayerHand>
    {
        private readonly List<PlayableCard> cards = new List<PlayableCard>();
        private GameObject _cardInHandBeingDrawn;

        public List<PlayableCard> CardsInHand => cards.Where(c => c).ToList();
        public bool PlayingLocked { get; set; }
        public PlayableCard firstChosenSacrifice;

        /// <summary>Draws the card into the hand; until the draw is over it is the card being drawn.</summary>
        public IEnumerator AddCardToHand(PlayableCard card, Vector3 spawnOffset = default, float onDrawnTriggerDelay = 0f)
        {
            // spawnOffset is ignored here and the card is only reparented to the hand, whereas in
            // the game it sets where the drawn card starts before it moves into the hand.
            _cardInHandBeingDrawn = card.gameObject;
            cards.Add(card);
            card.transform.SetParent(transform);
            yield return new WaitForSeconds(onDrawnTriggerDelay);
            _cardInHandBeingDrawn = null;
            if (card.TriggerHandler.RespondsToTrigger(Trigger.Drawn))
                yield return card.TriggerHandler.OnTrigger(Trigger.Drawn);
        }

        /// <summary>Puts a card the player picks from into the hand at once; false when the hand already holds it.</summary>
        public bool AddCardToHand(SelectableCard card, Vector3 spawnOffset)
        {
            if (cards.Contains(card)) return false;
            cards.Add(card);
            card.transform.SetParent(transform);
            return true;
        }

        public void RemoveCardFromHand(PlayableCard card) => cards.Remove(card);
    }

    public class ResourcesManager : Singleton<ResourcesManager>
    {
        public int PlayerBones { get; private set; }

        public IEnumerator AddBones(int amount, CardSlot slot = null)
        {
            // The slot argument is ignored in this stub, whereas in the game it marks where the
            // bone tokens appear.
            PlayerBones += amount;
            yield return new WaitForSeconds(0.1f);
        }

        public IEnumerator SpendBones(int amount)
        {
            PlayerBones = Math.Max(0, PlayerBones - amount);
            yield break;
        }
    }

    public class CardSpawner : Singleton<CardSpawner>
    {
        public static PlayableCard SpawnPlayableCard(CardInfo info) => PlayableCard.Create(info);

        /// <summary>Spawns a card that carries over the copyable mods of another card, less one sigil.</summary>
        public static PlayableCard SpawnPlayableCardWithCopiedMods(CardInfo info, PlayableCard copyFrom, Ability excludedAbility)
        {
            PlayableCard card = SpawnPlayableCard(info);
            foreach (CardModificationInfo mod in copyFrom.TemporaryMods.Where(m => !m.nonCopyable))
            {
                CardModificationInfo copy = mod.Clone();
                copy.abilities.Remove(excludedAbility);
                card.AddTemporaryMod(copy);
            }
            return card;
        }

        /// <summary>Lays the cards face down at the deck, each one a card the player can pick.</summary>
        public List<SelectableCard> SpawnSelectableCardsInDeckView(List<CardInfo> cards, float spacing)
            => cards.Select(info =>
            {
                SelectableCard card = PlayableCard.Create<SelectableCard>(info);
                card.SetFaceDown(true);
                return card;
            }).ToList();

        /// <summary>Hands the player a card to pick, outside battle: its draw into the hand starts at once.</summary>
        public SelectableCard SpawnCardToHand(CardInfo info, Vector3 spawnOffset)
        {
            SelectableCard card = PlayableCard.Create<SelectableCard>(info);
            StartCoroutine(Singleton<PlayerHand>.Instance.AddCardToHand(card, spawnOffset, 0f));
            return card;
        }

        public IEnumerator SpawnCardToHand(CardInfo info, float onDrawnTriggerDelay = 0f) => SpawnCardToHand(info, new List<CardModificationInfo>(), Vector3.zero, onDrawnTriggerDelay, null);

        public IEnumerator SpawnCardToHand(CardInfo info, List<CardModificationInfo> temporaryMods, Vector3 spawnOffset = default, float onDrawnTriggerDelay = 0f, Action<PlayableCard> cardSpawnedCallback = null)
        {
            PlayableCard card = SpawnPlayableCard(info);
            if (temporaryMods != null) foreach (CardModificationInfo m in temporaryMods) card.AddTemporaryMod(m);
            cardSpawnedCallback?.Invoke(card);
            yield return Singleton<PlayerHand>.Instance.AddCardToHand(card, spawnOffset, onDrawnTriggerDelay);
        }
    }
}
