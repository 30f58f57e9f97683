// Stand-in for the card game's campfire: the survivors warm a card of the deck (+1 power), and
// when the player asks for more they may devour it instead. Once they have eaten a card that
// kills survivors, they are dead and the fire is free.
using System.Collections;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    /// <summary>A slot on the table holding the card picked from the deck.</summary>
    public class SelectCardFromDeckSlot : MonoBehaviour
    {
        public SelectableCard Card { get; set; }
    }

    /// <summary>The campfire, where a card of the deck is boosted.</summary>
    public class CardStatBoostSequencer : ManagedBehaviour
    {
        /// <summary>How often the stand-in's player warms the card: once, then once more at the survivors' risk.</summary>
        private const int Warmings = 2;

        private SelectCardFromDeckSlot selectionSlot;

        private void Awake()
        {
            selectionSlot = new GameObject("SelectionSlot").AddComponent<SelectCardFromDeckSlot>();
            selectionSlot.transform.SetParent(transform);
        }

        /// <summary>The player sits at the fire, picks the first card of the deck and warms it; asking for more
        /// risks it (more in Ascension) unless the survivors are dead.</summary>
        public IEnumerator StatBoostSequence()
        {
            bool survivorsDead = RunState.Run.survivorsDead;
            CardInfo destroyedCard = null;
            CardInfo chosenCard;
            int numBuffsGiven;

            Singleton<ViewManager>.Instance.SwitchToView(View.Default);
            yield return new WaitForSeconds(0.5f);
            if (survivorsDead)
                yield return Singleton<TextDisplayer>.Instance.PlayDialogueEvent("StatBoostSurvivorsDead", TextDisplayer.MessageAdvanceMode.Input, TextDisplayer.EventIntersectMode.Wait, null, null);
            else
            {
                yield return Line("StatBoostIntro");
                yield return Line("StatBoostChooseCard");
            }

            Singleton<ViewManager>.Instance.SwitchToView(View.Deck);
            yield return new WaitForSeconds(0.25f);
            chosenCard = RunState.Run.playerDeck.Cards.FirstOrDefault();
            if (chosenCard == null)
            {
                yield return Line("StatBoostNoValidCards");
                yield break;
            }
            selectionSlot.Card = PlayableCard.Create<SelectableCard>(chosenCard);
            selectionSlot.Card.transform.SetParent(selectionSlot.transform);
            Singleton<ViewManager>.Instance.SwitchToView(View.Default);
            yield return new WaitForSeconds(0.25f);

            numBuffsGiven = 0;
            while (numBuffsGiven < Warmings)
            {
                if (numBuffsGiven > 0 && !survivorsDead)
                {
                    yield return Line("StatBoostPushLuck");
                    float safeRoll = SaveFile.IsAscension ? 0.5f : 0.775f;
                    if (SeededRandom.Value(SaveManager.SaveFile.GetCurrentRandomSeed() + numBuffsGiven) > safeRoll)
                    {
                        destroyedCard = chosenCard;
                        break;
                    }
                }
                // The card is held over the fire, warmed, and laid back in the slot.
                yield return new WaitForSeconds(0.25f);
                RunState.Run.playerDeck.ModifyCard(chosenCard, new CardModificationInfo(1, 0));
                selectionSlot.Card.RenderCard();
                numBuffsGiven++;
                yield return new WaitForSeconds(0.25f);
                yield return Line("StatBoostAttackIncreased");
            }

            if (destroyedCard == null)
            {
                yield return new WaitForSeconds(0.25f);
                yield return Line("StatBoostOutro");
                yield return new WaitForSeconds(0.25f);
            }
            else
            {
                selectionSlot.Card.Anim.PlayDeathAnimation(true);
                RunState.Run.playerDeck.RemoveCard(destroyedCard);
                SaveManager.SaveToFile(true);
                yield return new WaitForSeconds(1f);
                yield return Line("StatBoostCardEaten");
                if (destroyedCard.HasTrait(Trait.KillsSurvivors))
                {
                    RunState.Run.survivorsDead = true;
                    yield return Line("StatBoostSurvivorsPoisoned");
                }
            }
            Object.Destroy(selectionSlot.Card.gameObject);
            Singleton<GameFlowManager>.Instance.TransitionToGameState(GameState.Map);
        }

        private static IEnumerator Line(string eventId)
            => Singleton<TextDisplayer>.Instance.PlayDialogueEvent(eventId, TextDisplayer.MessageAdvanceMode.Input, TextDisplayer.EventIntersectMode.Wait, null, null);
    }
}
