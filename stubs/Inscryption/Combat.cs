// Stand-in for the card game's combat and turns: each card attacks the slots across from it,
// damage into an empty slot goes on the scale when the phase ends, the opponent queues cards and
// builds totems, a boss may glitch the board on its second turn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public abstract class CombatPhaseManager : Singleton<CombatPhaseManager>
    {
        public int DamageDealtThisPhase { get; set; }

        /// <summary>Every card of the attacking side attacks, slot by slot; then the damage goes on the scale.</summary>
        public virtual IEnumerator DoCombatPhase(bool playerIsAttacker, SpecialBattleSequencer specialSequencer = null)
        {
            DamageDealtThisPhase = 0;
            BoardManager board = Singleton<BoardManager>.Instance;
            foreach (CardSlot slot in board.GetSlots(playerIsAttacker))
            {
                if (slot.Card != null && slot.Card.Attack > 0 && !slot.Card.Dead)
                    yield return SlotAttackSequence(slot);
            }
            if (DamageDealtThisPhase > 0)
                yield return Singleton<LifeManager>.Instance.ShowDamageSequence(DamageDealtThisPhase, DamageDealtThisPhase, !playerIsAttacker);
            DamageDealtThisPhase = 0;
        }

        /// <summary>The card in the slot attacks each of its opposing slots.</summary>
        public virtual IEnumerator SlotAttackSequence(CardSlot slot)
        {
            foreach (CardSlot opposing in slot.Card.GetOpposingSlots())
            {
                if (slot.Card == null || slot.Card.Dead) yield break;
                yield return SlotAttackSlot(slot, opposing, 0f);
            }
        }

        /// <summary>Deals the attacker's power to the opposing card, or to the scale when the slot is empty.</summary>
        public virtual IEnumerator SlotAttackSlot(CardSlot attackingSlot, CardSlot opposingSlot, float waitAfter = 0f)
        {
            PlayableCard attacker = attackingSlot.Card;
            if (attacker == null || attacker.Dead || attacker.Attack <= 0) yield break;
            attacker.Anim.PlayAttackAnimation(attacker.OpponentCard, opposingSlot);
            int damage = attacker.Attack;
            PlayableCard target = opposingSlot.Card;
            if (target == null || (attacker.HasAbility(Ability.Flying) && !target.HasAbility(Ability.Reach)))
            {
                DamageDealtThisPhase += damage;
            }
            else if (target.HasShield())
            {
                yield return target.TakeDamage(damage, attacker);
                yield return ShowCardBlocked(target);
            }
            else
            {
                if (target.TriggerHandler.RespondsToTrigger(Trigger.CardGettingAttacked, attacker))
                    yield return target.TriggerHandler.OnTrigger(Trigger.CardGettingAttacked, attacker);
                int overkill = damage - target.Health;
                yield return target.TakeDamage(damage, attacker);
                if (overkill > 0 && (target == null || target.Dead))
                    yield return DealOverkillDamage(overkill, attackingSlot, opposingSlot);
            }
            yield return new WaitForSeconds(waitAfter);
        }

        /// <summary>Damage past a killed card's health hits the card queued behind it.</summary>
        protected virtual IEnumerator DealOverkillDamage(int damage, CardSlot attackingSlot, CardSlot opposingSlot)
        {
            PlayableCard queued = Singleton<BoardManager>.Instance.GetCardQueuedForSlot(opposingSlot);
            if (queued == null) yield break;
            yield return PreOverkillDamage(queued);
            yield return queued.TakeDamage(damage, attackingSlot.Card);
            yield return PostOverkillDamage(queued);
        }

        private IEnumerator PreOverkillDamage(PlayableCard queuedCard)
        {
            queuedCard.Anim.PlayHitAnimation();
            yield return new WaitForSeconds(0.1f);
        }

        private IEnumerator PostOverkillDamage(PlayableCard queuedCard)
        {
            yield return new WaitForSeconds(0.1f);
        }

        private IEnumerator ShowCardBlocked(PlayableCard card)
        {
            card.Anim.NegationEffect(true);
            yield return new WaitForSeconds(0.1f);
        }

        /// <summary>The damage past the scale is shown falling onto the scale as teeth.</summary>
        public IEnumerator VisualizeExcessLethalDamage(int excessDamage, SpecialBattleSequencer specialSequencer)
        {
            Singleton<ViewManager>.Instance.SwitchToView(View.Scales);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public class CombatPhaseManager3D : CombatPhaseManager
    {
        private List<Transform> damageWeights = new List<Transform>();
    }

    public class SpecialBattleSequencer : MonoBehaviour { }

    /// <summary>The scale: damage to the player lowers the balance, to the opponent raises it.</summary>
    public class LifeManager : Singleton<LifeManager>
    {
        public int PlayerDamage { get; set; }
        public int OpponentDamage { get; set; }
        public int Balance => OpponentDamage - PlayerDamage;
        public Scales3D Scales3D { get; } = new Scales3D();

        public IEnumerator ShowDamageSequence(int damage, int numWeights, bool toPlayer, float waitAfter = 0.125f, GameObject alternateWeightPrefab = null, float waitBeforeCalcDamage = 0f, bool changeView = true)
        {
            if (toPlayer) PlayerDamage += damage;
            else OpponentDamage += damage;
            yield return new WaitForSeconds(waitAfter);
        }
    }

    public class Scales3D
    {
        public Vector3 PlayerSide { get; } = new Vector3(-1f, 0f, 1f);
        public Vector3 OpponentSide { get; } = new Vector3(1f, 0f, 1f);
    }

    public abstract class Opponent : MonoBehaviour
    {
        private readonly List<PlayableCard> queue = new List<PlayableCard>();

        public List<PlayableCard> Queue => queue.Where(c => c).ToList();
        public List<CardSlot> QueuedSlots => Queue.Select(c => c.QueuedSlot).ToList();
        public int NumTurnsTaken { get; set; }

        /// <summary>Spawns the card into the queue behind the slot.</summary>
        public IEnumerator QueueCard(CardInfo cardInfo, CardSlot slot, bool doTween = true, bool changeView = true, bool setStartPosition = true)
        {
            PlayableCard card = CardSpawner.SpawnPlayableCard(cardInfo);
            card.OpponentCard = true;
            card.QueuedSlot = slot;
            queue.Add(card);
            yield return new WaitForSeconds(0.1f);
        }

        /// <summary>Queued cards move onto their slots where those are free.</summary>
        public IEnumerator PlayCardsInQueue(float tweenLength = 0.1f)
        {
            foreach (PlayableCard card in Queue)
            {
                if (card.QueuedSlot != null && card.QueuedSlot.Card == null)
                {
                    queue.Remove(card);
                    CardSlot slot = card.QueuedSlot;
                    card.QueuedSlot = null;
                    yield return Singleton<BoardManager>.Instance.ResolveCardOnBoard(card, slot, tweenLength);
                }
            }
        }

        /// <summary>What the opponent does as its turn starts, before its queued cards come in.</summary>
        public virtual IEnumerator StartNewTurn()
        {
            yield break;
        }
    }

    public class Part1Opponent : Opponent
    {
        /// <summary>Builds the totem: its bottom gets a sigil.</summary>
        public void AssembleTotem(TotemItemData totemData) => TotemsUtil.AssignAbilityToBottom(totemData.bottom, SaveManager.SaveFile.GetCurrentRandomSeed());
    }

    public class Part1BossOpponent : Part1Opponent
    {
        /// <summary>Set on the bosses whose battle has the glitch phase.</summary>
        [SerializeField]
        private bool grizzlyGlitchPhase;

        public bool HasGrizzlyGlitchPhase() => grizzlyGlitchPhase;

        /// <summary>On its second turn a boss with the glitch phase glitches the board.</summary>
        public override IEnumerator StartNewTurn()
        {
            if (NumTurnsTaken == 1 && HasGrizzlyGlitchPhase())
                yield return Tutorial4BattleSequencer.BearGlitchSequence();
        }
    }

    public class Tutorial4BattleSequencer : SpecialBattleSequencer
    {
        /// <summary>The screen glitches as the bear comes; the bear is game content that no part names.</summary>
        public static IEnumerator BearGlitchSequence()
        {
            UIManager.Instance.Effects.GetEffect<ScreenGlitchEffect>().SetIntensity(1f, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }
    }

    public class TotemItemData
    {
        public TotemBottomData bottom = new TotemBottomData();
    }

    public class TotemBottomData
    {
        public TotemBottomEffectParams effectParams = new TotemBottomEffectParams();
    }

    public class TotemBottomEffectParams
    {
        public Ability ability;
    }

    public static class TotemsUtil
    {
        /// <summary>Gives the bottom a sigil the opponent can use, picked by the seed.</summary>
        public static void AssignAbilityToBottom(TotemBottomData bottom, int randomSeed)
        {
            List<AbilityInfo> usable = AbilitiesUtil.AllAbilities.Where(i => i.opponentUsable && i.powerLevel > 0).ToList();
            bottom.effectParams.ability = usable[SeededRandom.Range(0, usable.Count, randomSeed)].ability;
        }
    }

    public class TurnManager : Singleton<TurnManager>
    {
        public Opponent Opponent { get; set; }

        protected override void Awake()
        {
            base.Awake();
            Opponent = gameObject.AddComponent<Part1Opponent>();
        }

        /// <summary>Every card on the board hears the upkeep, face-down ones too (so they can resurface).</summary>
        public IEnumerator DoUpkeepPhase(bool playerUpkeep)
        {
            yield return Singleton<GlobalTriggerHandler>.Instance.TriggerCardsOnBoard(Trigger.Upkeep, true, playerUpkeep);
        }

        /// <summary>The player's turn starts: upkeep, then the draw.</summary>
        public IEnumerator StartPlayerTurn()
        {
            yield return DoUpkeepPhase(true);
            yield return CardDrawPiles3D.Instance.DrawPhaseSequence();
        }

        public IEnumerator DoTurnEnd(bool playerTurnEnd)
        {
            yield return Singleton<GlobalTriggerHandler>.Instance.TriggerCardsOnBoard(Trigger.TurnEnd, false, playerTurnEnd);
        }

        /// <summary>The player's turn ends: the player's creatures attack, then the turn-end triggers.</summary>
        public IEnumerator EndPlayerTurn()
        {
            yield return Singleton<CombatPhaseManager>.Instance.DoCombatPhase(true);
            yield return DoTurnEnd(true);
        }

        /// <summary>The opponent's turn: upkeep, its turn start, queued cards come in, its creatures attack, turn end.</summary>
        public IEnumerator OpponentTurn()
        {
            yield return DoUpkeepPhase(false);
            yield return Opponent.StartNewTurn();
            yield return Opponent.PlayCardsInQueue();
            yield return Singleton<CombatPhaseManager>.Instance.DoCombatPhase(false);
            yield return DoTurnEnd(false);
            Opponent.NumTurnsTaken++;
        }

        /// <summary>The battle is over: the special behaviours of the cards on the board and in hand clean up.</summary>
        public IEnumerator CleanupPhase()
        {
            foreach (PlayableCard card in Singleton<BoardManager>.Instance.CardsOnBoard.Concat(Singleton<PlayerHand>.Instance.CardsInHand))
                foreach (SpecialCardBehaviour behaviour in card.GetComponents<SpecialCardBehaviour>())
                    behaviour.OnCleanUp();
            yield break;
        }
    }
}
