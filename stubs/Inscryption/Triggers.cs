// Stand-in for the card game's trigger system: receivers answer RespondsToX / OnX, a card's
// CardTriggerHandler holds its sigil behaviours, and GlobalTriggerHandler reaches every receiver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    /// <summary>
    /// Routes game events to the components that answer them. A TriggerReceiver answers each
    /// Trigger through a pair of virtual methods, and RespondsToTrigger and OnTrigger unpack the
    /// untyped argument array into that pair. A card's CardTriggerHandler adds one AbilityBehaviour
    /// component per sigil, using the class named after the sigil. GlobalTriggerHandler walks the
    /// non-card receivers, then the board cards, then the hand cards, and runs each responder's
    /// coroutine in turn. The board and hand lists are copied before each walk, and missing cards
    /// are skipped, so a card that moves or dies during a trigger does not break the loop.
    /// </summary>
    public enum Trigger
    {
        None, ResolveOnBoard, OtherCardResolve, Drawn, Upkeep, TurnEnd, TakeDamage, DealDamage, Die, OtherCardDie,
        CardGettingAttacked, OtherCardAssignedToSlot
    }

    public class TriggerReceiver : MonoBehaviour
    {
        public virtual bool RespondsToResolveOnBoard() => false;
        public virtual IEnumerator OnResolveOnBoard() { yield break; }
        public virtual bool RespondsToOtherCardResolve(PlayableCard otherCard) => false;
        public virtual IEnumerator OnOtherCardResolve(PlayableCard otherCard) { yield break; }
        public virtual bool RespondsToDrawn() => false;
        public virtual IEnumerator OnDrawn() { yield break; }
        public virtual bool RespondsToUpkeep(bool playerUpkeep) => false;
        public virtual IEnumerator OnUpkeep(bool playerUpkeep) { yield break; }
        public virtual bool RespondsToTurnEnd(bool playerTurnEnd) => false;
        public virtual IEnumerator OnTurnEnd(bool playerTurnEnd) { yield break; }
        public virtual bool RespondsToTakeDamage(PlayableCard source) => false;
        public virtual IEnumerator OnTakeDamage(PlayableCard source) { yield break; }
        public virtual bool RespondsToDealDamage(int amount, PlayableCard target) => false;
        public virtual IEnumerator OnDealDamage(int amount, PlayableCard target) { yield break; }
        public virtual bool RespondsToDie(bool wasSacrifice, PlayableCard killer) => false;
        public virtual IEnumerator OnDie(bool wasSacrifice, PlayableCard killer) { yield break; }
        public virtual bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer) => false;
        public virtual IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer) { yield break; }
        public virtual bool RespondsToCardGettingAttacked(PlayableCard source) => false;
        public virtual IEnumerator OnCardGettingAttacked(PlayableCard source) { yield break; }
        public virtual bool RespondsToOtherCardAssignedToSlot(PlayableCard otherCard) => false;
        public virtual IEnumerator OnOtherCardAssignedToSlot(PlayableCard otherCard) { yield break; }

        /// <summary>Asks the receiver whether it answers the trigger with these arguments.</summary>
        public bool RespondsToTrigger(Trigger trigger, params object[] a)
        {
            switch (trigger)
            {
                case Trigger.ResolveOnBoard: return RespondsToResolveOnBoard();
                case Trigger.OtherCardResolve: return RespondsToOtherCardResolve((PlayableCard)a[0]);
                case Trigger.Drawn: return RespondsToDrawn();
                case Trigger.Upkeep: return RespondsToUpkeep((bool)a[0]);
                case Trigger.TurnEnd: return RespondsToTurnEnd((bool)a[0]);
                case Trigger.TakeDamage: return RespondsToTakeDamage((PlayableCard)a[0]);
                case Trigger.DealDamage: return RespondsToDealDamage((int)a[0], (PlayableCard)a[1]);
                case Trigger.Die: return RespondsToDie((bool)a[0], (PlayableCard)a[1]);
                case Trigger.OtherCardDie: return RespondsToOtherCardDie((PlayableCard)a[0], (CardSlot)a[1], (bool)a[2], (PlayableCard)a[3]);
                case Trigger.CardGettingAttacked: return RespondsToCardGettingAttacked((PlayableCard)a[0]);
                case Trigger.OtherCardAssignedToSlot: return RespondsToOtherCardAssignedToSlot((PlayableCard)a[0]);
                default: return false;
            }
        }

        /// <summary>Runs the receiver's answer to the trigger.</summary>
        public IEnumerator OnTrigger(Trigger trigger, params object[] a)
        {
            switch (trigger)
            {
                case Trigger.ResolveOnBoard: return OnResolveOnBoard();
                case Trigger.OtherCardResolve: return OnOtherCardResolve((PlayableCard)a[0]);
                case Trigger.Drawn: return OnDrawn();
                case Trigger.Upkeep: return OnUpkeep((bool)a[0]);
                case Trigger.TurnEnd: return OnTurnEnd((bool)a[0]);
                case Trigger.TakeDamage: return OnTakeDamage((PlayableCard)a[0]);
                case Trigger.DealDamage: return OnDealDamage((int)a[0], (PlayableCard)a[1]);
                case Trigger.Die: return OnDie((bool)a[0], (PlayableCard)a[1]);
                case Trigger.OtherCardDie: return OnOtherCardDie((PlayableCard)a[0], (CardSlot)a[1], (bool)a[2], (PlayableCard)a[3]);
                case Trigger.CardGettingAttacked: return OnCardGettingAttacked((PlayableCard)a[0]);
                case Trigger.OtherCardAssignedToSlot: return OnOtherCardAssignedToSlot((PlayableCard)a[0]);
                default: return Empty();
            }
        }

        private static IEnumerator Empty() { yield break; }
    }

    /// <summary>The receivers of one card: its sigil behaviours and special behaviours.</summary>
    public class CardTriggerHandler : MonoBehaviour
    {
        public readonly List<Tuple<Ability, AbilityBehaviour>> triggeredAbilities = new List<Tuple<Ability, AbilityBehaviour>>();

        /// <summary>The behaviour class of a sigil: the game's class named after it, if any.</summary>
        public static Type GetBehaviourType(Ability ability) => typeof(AbilityBehaviour).Assembly.GetType("DiskCardGame." + ability);

        /// <summary>Adds the sigil's behaviour to the card (once; the stack count stays on the card).</summary>
        public void AddAbility(Ability ability)
        {
            if (triggeredAbilities.Any(t => t.Item1 == ability)) return;
            Type type = GetBehaviourType(ability);
            if (type == null || !typeof(AbilityBehaviour).IsAssignableFrom(type) || type.IsAbstract) return;
            var behaviour = (AbilityBehaviour)gameObject.AddComponent(type);
            triggeredAbilities.Add(Tuple.Create(ability, behaviour));
        }

        public void RemoveAbility(Ability ability)
        {
            foreach (var t in triggeredAbilities.Where(t => t.Item1 == ability).ToList())
            {
                triggeredAbilities.Remove(t);
                Destroy(t.Item2);
            }
        }

        public List<TriggerReceiver> GetAllReceivers() => GetComponents<TriggerReceiver>().Where(r => r).ToList();

        public bool RespondsToTrigger(Trigger trigger, params object[] args) => GetAllReceivers().Any(r => r.RespondsToTrigger(trigger, args));

        public IEnumerator OnTrigger(Trigger trigger, params object[] args)
        {
            foreach (TriggerReceiver r in GetAllReceivers())
            {
                if (r && r.RespondsToTrigger(trigger, args))
                    yield return r.OnTrigger(trigger, args);
            }
        }
    }

    /// <summary>Fires a trigger on every card on the board (and in hand, and other receivers).</summary>
    public class GlobalTriggerHandler : Singleton<GlobalTriggerHandler>
    {
        /// <summary>Receivers that are no card's (slot behaviours, sequencers).</summary>
        public static readonly List<TriggerReceiver> NonCardReceivers = new List<TriggerReceiver>();

        public IEnumerator TriggerCardsOnBoard(Trigger trigger, bool triggerFacedown, params object[] args)
        {
            foreach (PlayableCard card in Singleton<BoardManager>.Instance.CardsOnBoard.ToList())
            {
                if (card && (triggerFacedown || !card.FaceDown) && card.TriggerHandler.RespondsToTrigger(trigger, args))
                    yield return card.TriggerHandler.OnTrigger(trigger, args);
            }
        }

        public IEnumerator TriggerCardsInHand(Trigger trigger, params object[] args)
        {
            foreach (PlayableCard card in Singleton<PlayerHand>.Instance.CardsInHand.ToList())
            {
                if (card && card.TriggerHandler.RespondsToTrigger(trigger, args))
                    yield return card.TriggerHandler.OnTrigger(trigger, args);
            }
        }

        /// <summary>
        /// The beforeCards flag is ignored here, so every non-card receiver runs once, ahead of the
        /// cards. The game instead runs only the receivers whose before-cards setting matches the
        /// flag, and calls this method both before and after the cards.
        /// </summary>
        public IEnumerator TriggerNonCardReceivers(bool beforeCards, Trigger trigger, params object[] args)
        {
            foreach (TriggerReceiver r in NonCardReceivers.Where(r => r).ToList())
            {
                if (r.RespondsToTrigger(trigger, args))
                    yield return r.OnTrigger(trigger, args);
            }
        }

        /// <summary>Board cards, cards in hand and the other receivers all hear the trigger.</summary>
        public IEnumerator TriggerAll(Trigger trigger, bool triggerFacedown, params object[] args)
        {
            yield return TriggerNonCardReceivers(true, trigger, args);
            yield return TriggerCardsOnBoard(trigger, triggerFacedown, args);
            yield return TriggerCardsInHand(trigger, args);
        }
    }

    public abstract class AbilityBehaviour : TriggerReceiver
    {
        public abstract Ability Ability { get; }

        public PlayableCard Card => GetComponent<PlayableCard>();

        public virtual CardSlot Slot => Card?.Slot;

        public AbilityInfo Info => AbilitiesUtil.GetInfo(Ability);

        /// <summary>Shows the sigil firing (animation only).</summary>
        protected IEnumerator PreSuccessfulTriggerSequence()
        {
            Card?.Anim.NegationEffect(false);
            yield return new WaitForSeconds(0.15f);
        }

        /// <summary>Marks the sigil as learned (rulebook dialogue only).</summary>
        protected IEnumerator LearnAbility(float startDelay = 0f)
        {
            yield return new WaitForSeconds(startDelay);
        }
    }

    public abstract class SpecialCardBehaviour : TriggerReceiver
    {
        public PlayableCard PlayableCard => GetComponent<PlayableCard>();

        public Card Card => GetComponent<Card>();

        /// <summary>Called when the battle ends.</summary>
        public virtual void OnCleanUp() { }
    }

    public static class AbilitiesUtil
    {
        private static List<AbilityInfo> allAbilities;

        /// <summary>Power levels of the vanilla sigils that are not worth 1 (negative ones are drawbacks).</summary>
        private static readonly Dictionary<Ability, int> powerLevels = new Dictionary<Ability, int>
        {
            { Ability.Brittle, -1 }, { Ability.Sharp, 2 }, { Ability.Flying, 2 }, { Ability.DeathShield, 3 }, { Ability.Deathtouch, 4 },
            { Ability.DoubleStrike, 3 }, { Ability.Tripler, 4 }, { Ability.DrawCopy, 2 }, { Ability.DrawCopyOnDeath, 3 }
        };

        /// <summary>Every sigil's info: the vanilla ones, then those added by mods.</summary>
        public static List<AbilityInfo> AllAbilities
            => allAbilities ??= Enum.GetValues(typeof(Ability)).Cast<Ability>().Where(a => a != Ability.None && a != Ability.NUM_ABILITIES).Select(VanillaInfo).ToList();

        private static AbilityInfo VanillaInfo(Ability ability)
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = ability.ToString();
            info.ability = ability;
            info.rulebookName = ability.ToString();
            info.powerLevel = powerLevels.TryGetValue(ability, out int p) ? p : 1;
            info.opponentUsable = true;
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            return info;
        }

        public static AbilityInfo GetInfo(Ability ability) => AllAbilities.LastOrDefault(i => i.ability == ability);
    }
}
