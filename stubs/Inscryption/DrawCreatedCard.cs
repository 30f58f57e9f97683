// Stand-in for the card game's sigils that create a card and draw it into the player's hand, each
// on its own trigger: a copy when played or on death, a Bee when hit, an Ant or a Rabbit when played.
using System.Collections;
using UnityEngine;

namespace DiskCardGame
{
    public abstract class DrawCreatedCard : AbilityBehaviour
    {
        public abstract CardInfo CardToDraw { get; }

        /// <summary>The card to draw is spawned into the player's hand.</summary>
        protected IEnumerator CreateDrawnCard()
        {
            yield return new WaitForSeconds(0.1f);
            yield return Singleton<CardSpawner>.Instance.SpawnCardToHand(CardToDraw);
        }
    }

    public class DrawCopy : DrawCreatedCard
    {
        public override Ability Ability => Ability.DrawCopy;
        public override CardInfo CardToDraw => (CardInfo)Card.Info.Clone();
        public override bool RespondsToResolveOnBoard() => true;
        public override IEnumerator OnResolveOnBoard() => CreateDrawnCard();
    }

    public class DrawCopyOnDeath : DrawCreatedCard
    {
        public override Ability Ability => Ability.DrawCopyOnDeath;
        public override CardInfo CardToDraw => (CardInfo)Card.Info.Clone();
        public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer) => true;
        public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer) => CreateDrawnCard();
    }

    public class BeesOnHit : DrawCreatedCard
    {
        public override Ability Ability => Ability.BeesOnHit;
        public override CardInfo CardToDraw => CardLoader.GetCardByName("Bee");
        public override bool RespondsToTakeDamage(PlayableCard source) => true;
        public override IEnumerator OnTakeDamage(PlayableCard source) => CreateDrawnCard();
    }

    public class DrawAnt : DrawCreatedCard
    {
        public override Ability Ability => Ability.DrawAnt;
        public override CardInfo CardToDraw => CardLoader.GetCardByName("Ant");
        public override bool RespondsToResolveOnBoard() => true;
        public override IEnumerator OnResolveOnBoard() => CreateDrawnCard();
    }

    public class DrawRabbits : DrawCreatedCard
    {
        public override Ability Ability => Ability.DrawRabbits;
        public override CardInfo CardToDraw => CardLoader.GetCardByName("Rabbit");
        public override bool RespondsToResolveOnBoard() => true;
        public override IEnumerator OnResolveOnBoard() => CreateDrawnCard();
    }
}
