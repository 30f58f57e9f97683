// Stand-in for the card game's own sigil behaviours that the parts build on or patch: activated
// sigils (clicked by the player), Submerge, Strafe and Evolve. A card carrying a sigil gets its
// behaviour through CardTriggerHandler.GetBehaviourType (the class's name).
using System.Collections;
using UnityEngine;

namespace DiskCardGame
{
    /// <summary>A sigil the player clicks: the click pays its bone cost, then the sigil activates.</summary>
    public abstract class ActivatedAbilityBehaviour : AbilityBehaviour
    {
        public virtual int BonesCost => 0;

        public abstract IEnumerator Activate();

        /// <summary>The player clicks the sigil; with too few bones nothing happens.</summary>
        public IEnumerator OnActivatedAbility()
        {
            ResourcesManager resources = Singleton<ResourcesManager>.Instance;
            if (resources.PlayerBones < BonesCost)
            {
                Card.Anim.StrongNegationEffect();
                yield break;
            }
            yield return resources.SpendBones(BonesCost);
            yield return Activate();
        }
    }

    /// <summary>At its owner's turn end the card dives face down; at its owner's next upkeep it resurfaces.</summary>
    public class Submerge : AbilityBehaviour
    {
        public override Ability Ability => Ability.Submerge;

        public override bool RespondsToTurnEnd(bool playerTurnEnd) => Card.OpponentCard != playerTurnEnd;

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            Card.SetCardbackSubmerged();
            Card.SetFaceDown(true);
            yield return new WaitForSeconds(0.3f);
        }

        public override bool RespondsToUpkeep(bool playerUpkeep) => Card.FaceDown && Card.OpponentCard != playerUpkeep;

        public override IEnumerator OnUpkeep(bool playerUpkeep)
        {
            Card.SetFaceDown(false);
            yield return OnResurface();
        }

        /// <summary>The card is back up.</summary>
        public IEnumerator OnResurface()
        {
            Card.RenderCard();
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>At its owner's turn end the card moves one slot in its direction, turning round when that way is blocked.</summary>
    public class Strafe : AbilityBehaviour
    {
        protected bool movingLeft;

        public override Ability Ability => Ability.Strafe;

        public override bool RespondsToTurnEnd(bool playerTurnEnd) => Card.OpponentCard != playerTurnEnd;

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            BoardManager board = Singleton<BoardManager>.Instance;
            yield return DoStrafe(board.GetAdjacent(Card.Slot, true), board.GetAdjacent(Card.Slot, false));
        }

        protected virtual IEnumerator DoStrafe(CardSlot toLeft, CardSlot toRight)
        {
            bool leftValid = toLeft != null && toLeft.Card == null;
            bool rightValid = toRight != null && toRight.Card == null;
            if (movingLeft && !leftValid) movingLeft = false;
            else if (!movingLeft && !rightValid) movingLeft = true;
            yield return MoveToSlot(movingLeft ? toLeft : toRight, movingLeft ? leftValid : rightValid);
        }

        /// <summary>The card moves into the slot when it is free, then the move's aftermath runs; otherwise it shakes in place.</summary>
        protected IEnumerator MoveToSlot(CardSlot destination, bool destinationValid)
        {
            if (destinationValid)
            {
                CardSlot oldSlot = Card.Slot;
                yield return Singleton<BoardManager>.Instance.AssignCardToSlot(Card, destination);
                yield return PostSuccessfulMoveSequence(oldSlot);
            }
            else
                Card.Anim.StrongNegationEffect();
        }

        /// <summary>What follows a move out of the slot; plain Strafe does nothing more.</summary>
        protected virtual IEnumerator PostSuccessfulMoveSequence(CardSlot cardSlot)
        {
            yield break;
        }
    }

    /// <summary>Fledgling: after turnsToEvolve upkeeps of its side the card turns into its evolution.</summary>
    public class Evolve : AbilityBehaviour
    {
        private int numTurnsInPlay;

        public override Ability Ability => Ability.Evolve;

        public override bool RespondsToUpkeep(bool playerUpkeep) => Card.OpponentCard != playerUpkeep;

        public override IEnumerator OnUpkeep(bool playerUpkeep)
        {
            numTurnsInPlay++;
            EvolveParams evolve = Card.Info.evolveParams;
            if (evolve == null || numTurnsInPlay < evolve.turnsToEvolve) yield break;
            yield return PreSuccessfulTriggerSequence();
            yield return Card.TransformIntoCard((CardInfo)evolve.evolution.Clone());
        }
    }
}
