// Stand-in for the card game's own sigil behaviours that the parts patch. A card carrying the
// sigil gets the behaviour through CardTriggerHandler.GetBehaviourType (the class's name).
using System.Collections;

namespace DiskCardGame
{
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
            Card.Anim.PlayTransformAnimation();
            Card.SetInfo((CardInfo)evolve.evolution.Clone());
        }
    }
}
