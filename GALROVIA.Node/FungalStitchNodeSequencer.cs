/*
 * Runs the Fungal Stitch event: the player gives up three different deck cards and gets back one
 * card that takes its stats from the first, its cost from the second and its sigils from the
 * third. DoCustomSequence plays the doctor-mask dialogue and requires six distinct unused cards.
 * It then runs three SelectCardRound calls in order, each storing a pick in its own field and in
 * usedCards so later rounds skip it. The picks leave the deck, CreateFungalStitchedCard writes one
 * modification onto a template card, and ShowFinalCard waits for the click that adds a clone of it
 * to the deck.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Nodes;
using UnityEngine;

namespace GALROVIA.Node
{
    public class FungalStitchNodeSequencer : CustomCardChoiceNodeSequencer
    {
        /// <summary>
        /// Picks made so far in this visit; GetUnusedCards drops every deck card sharing a name
        /// with one of them.
        /// </summary>
        private readonly List<CardInfo> usedCards = new List<CardInfo>();

        private CardInfo selectedStatsCard;
        private CardInfo selectedCostCard;
        private CardInfo selectedAbilitiesCard;

        /// <summary>
        /// Reseeded from the save's current random seed at the start of each visit, so the shuffles
        /// follow that seed.
        /// </summary>
        private System.Random stitchRandom;

        public override bool ShouldDestroyOnEnd(CustomSpecialNodeData node)
        {
            return true;
        }

        public override bool ShouldNotReturnToMapOnEnd(CustomSpecialNodeData node)
        {
            return false;
        }

        public override IEnumerator DoCustomSequence(CustomSpecialNodeData node)
        {
            Inherit(node);

            // These fields live on the sequencer instance rather than in one visit, so all picks,
            // the click state and the final card are cleared before anything else runs.
            usedCards.Clear();

            selectedStatsCard = null;
            selectedCostCard = null;
            selectedAbilitiesCard = null;
            currentSelectedCard = null;
            finalCard = null;
            finalCardSelected = false;

            stitchRandom = new System.Random(SaveManager.SaveFile.GetCurrentRandomSeed());

            Singleton<TableRuleBook>.Instance.SetOnBoard(true);

            Singleton<ViewManager>.Instance.SwitchToView(View.Default, instant: false, lockAfter: true);
            yield return new WaitForSeconds(0.1f);

            LeshyAnimationController.Instance.PutOnMask(LeshyAnimationController.Mask.Doctor, true);
            yield return new WaitForSeconds(1f);

            Singleton<ViewManager>.Instance.SwitchToView(View.Sacrifice, instant: false, lockAfter: true);
            yield return new WaitForSeconds(0.1f);

            Singleton<OpponentAnimationController>.Instance.SetHeadTrigger("doctor_idle");
            SetSideHeadTalking(false);

            yield return Singleton<TextDisplayer>.Instance.ShowUntilInput("You pick!");
            SetSideHeadTalking(true);

            yield return new WaitForSeconds(0.15f);

            yield return Singleton<TextDisplayer>.Instance.ShowUntilInput("We stitch!");
            SetSideHeadTalking(false);

            yield return new WaitForSeconds(0.1f);

            Singleton<ViewManager>.Instance.SwitchToView(View.Deck, instant: false, lockAfter: true);
            yield return new WaitForSeconds(0.15f);

            // Counted after de-duplication by name, so a deck holding ten copies of a single card
            // offers just one.
            List<CardInfo> availableCards = GetUnusedCards();

            // Six distinct cards let each of the three rounds offer at least two choices; with
            // fewer, the doctor sends the player away and nothing is taken from the deck.
            if (availableCards.Count < 6)
            {
                Singleton<ViewManager>.Instance.SwitchToView(View.Sacrifice, instant: false, lockAfter: true);
                yield return new WaitForSeconds(0.1f);

                Singleton<OpponentAnimationController>.Instance.SetHeadTrigger("doctor_idle");
                SetSideHeadTalking(false);

                yield return Singleton<TextDisplayer>.Instance.ShowUntilInput("Not enough! We need more!");
                SetSideHeadTalking(true);

                yield return new WaitForSeconds(0.15f);

                yield return Singleton<TextDisplayer>.Instance.ShowUntilInput("Come back next time!");
                SetSideHeadTalking(false);

                yield return new WaitForSeconds(0.1f);

                Singleton<TextDisplayer>.Instance.Clear();
                Singleton<ViewManager>.Instance.SwitchToView(View.Default, instant: false, lockAfter: false);

                yield return new WaitForSeconds(0.1f);
                yield return LeshyAnimationController.Instance.TakeOffMask();

                yield break;
            }

            // At most nine cards are split over three rounds, with any remainder going to the
            // earlier rounds: 7 cards give 3, 2 and 2; 8 give 3, 3 and 2; 12 are capped to 9 and
            // give 3 each.
            int totalCards = Mathf.Min(availableCards.Count, 9);

            int cardsPerRound = totalCards / 3;
            int remainder = totalCards % 3;

            int firstRoundCount = cardsPerRound + (remainder > 0 ? 1 : 0);
            int secondRoundCount = cardsPerRound + (remainder > 1 ? 1 : 0);
            int thirdRoundCount = cardsPerRound;

            // The rounds must run in this order, because each one re-reads the unused cards, which
            // by then exclude the earlier picks.
            yield return ShowRoundDialogue("Choose your stats.");
            yield return SelectCardRound(
                firstRoundCount,
                delegate (CardInfo card) { selectedStatsCard = card; }
            );

            yield return ShowRoundDialogue("Choose your cost.");
            yield return SelectCardRound(
                secondRoundCount,
                delegate (CardInfo card) { selectedCostCard = card; }
            );

            yield return ShowRoundDialogue("Choose your sigils.");
            yield return SelectCardRound(
                thirdRoundCount,
                delegate (CardInfo card) { selectedAbilitiesCard = card; }
            );

            // Removal waits until all three picks exist; each pick field is removed only when set.
            RemoveSelectedCardsFromDeck();

            finalCard = CreateFungalStitchedCard();

            if (finalCard == null)
            {
                Debug.LogError("[GALROVIA Node] Fungal Stitch failed to create the final card.");

                Singleton<TextDisplayer>.Instance.Clear();
                Singleton<ViewManager>.Instance.SwitchToView(View.Default, instant: false, lockAfter: false);

                yield return LeshyAnimationController.Instance.TakeOffMask();
                yield break;
            }

            // ShowFinalCard returns only after the player clicks the new card, and that click is
            // what puts it in the deck.
            yield return ShowFinalCard(finalCard);

            SetSideHeadTalking(false);

            Singleton<TextDisplayer>.Instance.Clear();
            Singleton<ViewManager>.Instance.SwitchToView(View.Default, instant: false, lockAfter: false);

            yield return new WaitForSeconds(0.1f);
            yield return LeshyAnimationController.Instance.TakeOffMask();
        }

        /// <summary>
        /// Shows one prompt and waits for input, with the side head kept silent before and after.
        /// </summary>
        private IEnumerator ShowRoundDialogue(string message)
        {

            SetSideHeadTalking(false);

            yield return Singleton<TextDisplayer>.Instance.ShowUntilInput(message);

            SetSideHeadTalking(false);

            yield return new WaitForSeconds(0.15f);
        }

        /// <summary>
        /// Switches the talking pose. True sets the doctor_sidehead head flag, turns on the doctor
        /// mask's eyes and stops Leshy's own eye animations, and false reverses all three. The head
        /// controller and the mask are each checked for null first.
        /// </summary>
        private void SetSideHeadTalking(bool sideHeadTalking)
        {
            if (Singleton<OpponentAnimationController>.Instance != null)
            {
                Singleton<OpponentAnimationController>.Instance.SetHeadBool("doctor_sidehead", sideHeadTalking);
            }

            if (LeshyAnimationController.Instance.CurrentMask != null)
            {
                DoctorMask doctorMask =
                    LeshyAnimationController.Instance.CurrentMask.GetComponent<DoctorMask>();

                if (doctorMask != null)
                {
                    doctorMask.SetEyesActive(sideHeadTalking);
                }
            }

            LeshyAnimationController.Instance.EyeAnimationsDisabled = sideHeadTalking;
        }


        /// <summary>
        /// Info of the card clicked during the current wait; SelectCardRound clears it before each
        /// offered card.
        /// </summary>
        private CardInfo currentSelectedCard;

        /// <summary>
        /// Keeps only the first click while the field is unset; later clicks are ignored until it
        /// is cleared.
        /// </summary>
        private void OnCardSelected(SelectableCard card)
        {
            if (currentSelectedCard != null)
            {
                return;
            }

            currentSelectedCard = card.Info;
        }

        private bool CurrentCardSelected()
        {
            return currentSelectedCard != null;
        }

        /// <summary>
        /// Shows a shuffled set of unused deck cards one by one and waits for a click after each.
        /// The card clicked last is then taken as the pick.
        /// </summary>
        private IEnumerator SelectCardRound(
        int numberOfChoices,
        Action<CardInfo> onSelected
    )
        {
            // A fresh read each round, so cards picked in earlier rounds are already missing from
            // this list.
            List<CardInfo> availableCards = GetUnusedCards();

            // Fisher–Yates shuffle driven by stitchRandom: walking down from the end, each
            // position swaps with a random index at or below it, so every order is equally likely.
            for (int i = availableCards.Count - 1; i > 0; i--)
            {
                int randomIndex = stitchRandom.Next(0, i + 1);

                CardInfo temp = availableCards[i];
                availableCards[i] = availableCards[randomIndex];
                availableCards[randomIndex] = temp;
            }

            // After the shuffle, the first numberOfChoices cards form the offer; a shorter list is
            // offered whole.
            if (availableCards.Count > numberOfChoices)
            {
                availableCards = availableCards
                    .Take(numberOfChoices)
                    .ToList();
            }

            List<SelectableCard> spawnedCards =
                Singleton<CardSpawner>.Instance.SpawnSelectableCardsInDeckView(
                    availableCards,
                    0f
                );

            Vector3 deckPosition = new Vector3(0.0f, 0.2f, -6.4f);
            Vector3 choicePosition = new Vector3(0.0f, 0.2f, -5.4f);

            // Deck -> center
            foreach (SelectableCard card in spawnedCards)
            {
                // Cleared for each card, so the wait below needs a new click before the next card
                // is shown.
                currentSelectedCard = null;

                card.SetEnabled(false);
                card.SetInteractionEnabled(false);

                card.OnCardSelected = OnCardSelected;

                card.SetFaceUp(true, immediate: false);

                bool addedToChoices =
                    Singleton<PlayerHand>.Instance.AddCardToHand(card, deckPosition);

                // If the hand refuses a card, the rest of the offer is not shown.
                if (!addedToChoices)
                {
                    break;
                }

                // Give the card one frame to settle before moving it out.
                yield return null;

                card.MoveToPosition(choicePosition, 0.15f);

                yield return new WaitForSeconds(0.15f);

                // Waits until OnCardSelected has stored a card before moving on.
                yield return new WaitUntil(CurrentCardSelected);
            }

            // The pick is the offered card whose info the click handler stored.
            SelectableCard selectedCard =
                spawnedCards.Find(card => card.Info == currentSelectedCard);

            // Center -> off screen right
            Vector3 offScreenPosition = new Vector3(2.5f, 0.2f, -5.4f);
            // The picked card slides off to the right over 0.15 s before it is taken out of the
            // hand and destroyed.
            selectedCard.MoveToPosition(offScreenPosition, 0.15f);

            yield return new WaitForSeconds(0.15f);

            Singleton<PlayerHand>.Instance.RemoveCardFromHand(selectedCard);
            UnityEngine.Object.Destroy(selectedCard.gameObject);

            // Destroy the other selectable cards.
            foreach (SelectableCard card in spawnedCards)
            {
                // Destroyed Unity objects compare equal to null, so cards that are already gone
                // are skipped.
                if (card == null)
                    continue;

                if (card == selectedCard)
                    continue;

                // Only cards that reached the hand are removed from it; cards left over after a
                // break never did.
                if (Singleton<PlayerHand>.Instance.CardsInHand.Contains(card))
                {
                    Singleton<PlayerHand>.Instance.RemoveCardFromHand(card);
                }

                UnityEngine.Object.Destroy(card.gameObject);
            }

            // The pick is recorded before the callback runs, and currentSelectedCard is then
            // cleared so the next round starts with no selection.
            usedCards.Add(selectedCard.Info);
            onSelected(selectedCard.Info);

            currentSelectedCard = null;

            yield return new WaitForSeconds(0.15f);
        }

        /// <summary>
        /// Returns the deck's cards in deck order. It skips null or unnamed entries, any name
        /// already picked this visit, and any later copy of a name already listed, so one card per
        /// name remains.
        /// </summary>
        private List<CardInfo> GetUnusedCards()
        {
            List<CardInfo> sourceCards = SaveManager.SaveFile.CurrentDeck.Cards;
            List<CardInfo> possibleCards = new List<CardInfo>();

            HashSet<string> usedCardNames = new HashSet<string>();

            foreach (CardInfo card in usedCards)
            {
                if (card == null)
                    continue;

                if (string.IsNullOrEmpty(card.name))
                    continue;

                usedCardNames.Add(card.name);
            }

            foreach (CardInfo card in sourceCards)
            {
                if (card == null)
                    continue;

                if (string.IsNullOrEmpty(card.name))
                    continue;

                if (usedCardNames.Contains(card.name))
                    continue;

                // This linear search keeps the first card of each name; for n cards it costs about
                // n²/2 comparisons.
                if (possibleCards.Any(x => x != null && x.name == card.name))
                    continue;

                possibleCards.Add(card);
            }

            return possibleCards;
        }

        private List<CardInfo> GetUnusedRandomCards(int count)
        {
            List<CardInfo> possibleCards = GetUnusedCards();

            for (int i = possibleCards.Count - 1; i > 0; i--)
            {
                int randomIndex = stitchRandom.Next(0, i + 1);

                CardInfo temp = possibleCards[i];
                possibleCards[i] = possibleCards[randomIndex];
                possibleCards[randomIndex] = temp;
            }

            if (possibleCards.Count > count)
            {
                possibleCards = possibleCards.Take(count).ToList();
            }

            return possibleCards;
        }

        /// <summary>
        /// Each non-null pick is removed from the run's deck; the log line is written whether or
        /// not all three were set.
        /// </summary>
        private void RemoveSelectedCardsFromDeck()
        {
            if (selectedStatsCard != null)
            {
                RunState.Run.playerDeck.RemoveCard(selectedStatsCard);
            }

            if (selectedCostCard != null)
            {
                RunState.Run.playerDeck.RemoveCard(selectedCostCard);
            }

            if (selectedAbilitiesCard != null)
            {
                RunState.Run.playerDeck.RemoveCard(selectedAbilitiesCard);
            }

            Debug.Log("[GALROVIA Node] Fungal Stitch removed the three selected cards from the deck.");
        }

        private void ResetFungalStitchTemplateTribes()
        {
            CardInfo stitchedCard = CardLoader.GetCardByName("GALROVIA_STITCHED_SPORES");

            if (stitchedCard == null)
                return;
        }

        /// <summary>
        /// Builds the result on the card returned for GALROVIA_STITCHED_SPORES. Its mods are
        /// cleared, then one new modification is filled from the three picks and added. When that
        /// card is not found, it logs and returns null.
        /// </summary>
        private CardInfo CreateFungalStitchedCard()
        {
            CardInfo stitchedCard = CardLoader.GetCardByName("GALROVIA_STITCHED_SPORES");

            if (stitchedCard == null)
            {
                Debug.LogError("[GALROVIA Node] Missing GALROVIA_STITCHED_SPORES");
                return null;
            }

            stitchedCard.Mods.Clear();

            CardModificationInfo mod = new CardModificationInfo();

            //stats

            mod.attackAdjustment = selectedStatsCard.Attack - stitchedCard.Attack;
            // Both adjustments are differences from the template after its mods were cleared, so
            // the result takes the stats card's numbers: a 1/1 template and a 3/2 stats card give
            // +2 attack and +1 health.
            mod.healthAdjustment = selectedStatsCard.Health - stitchedCard.Health;
            // The stats card's special stat icon and special abilities come along with its
            // numbers.
            mod.statIcon = selectedStatsCard.SpecialStatIcon;

            if (selectedStatsCard.SpecialAbilities != null)
            {
                mod.specialAbilities = new List<SpecialTriggeredAbility>(
                    selectedStatsCard.SpecialAbilities
                );
            }

            //cost

            mod.bloodCostAdjustment = selectedCostCard.BloodCost - stitchedCard.BloodCost;
            // The same difference sets the blood, bones and energy costs to the cost card's
            // values; a template blood cost of 1 and a cost card blood cost of 3 give +2.
            mod.bonesCostAdjustment = selectedCostCard.BonesCost - stitchedCard.BonesCost;
            mod.energyCostAdjustment = selectedCostCard.EnergyCost - stitchedCard.EnergyCost;

            // Gem costs are added rather than adjusted, and only when the cost card has some.
            if (selectedCostCard.GemsCost != null &&
                selectedCostCard.GemsCost.Count > 0)
            {
                mod.addGemCost = new List<GemType>(selectedCostCard.GemsCost);
            }

            //abilities

            if (selectedAbilitiesCard.Abilities != null)
            {
                // Abilities are merged without duplicates, here from the sigils card's own list
                // and below from its mods.
                foreach (Ability ability in selectedAbilitiesCard.Abilities)
                {
                    if (!mod.abilities.Contains(ability))
                    {
                        mod.abilities.Add(ability);
                    }
                }
            }

            // Abilities added or negated through the sigils card's mods carry over as well.
            if (selectedAbilitiesCard.Mods != null)
            {
                foreach (CardModificationInfo existingMod in selectedAbilitiesCard.Mods)
                {
                    if (existingMod.abilities != null)
                    {
                        foreach (Ability ability in existingMod.abilities)
                        {
                            if (!mod.abilities.Contains(ability))
                            {
                                mod.abilities.Add(ability);
                            }
                        }
                    }

                    if (existingMod.negateAbilities != null)
                    {
                        foreach (Ability negatedAbility in existingMod.negateAbilities)
                        {
                            if (!mod.negateAbilities.Contains(negatedAbility))
                            {
                                mod.negateAbilities.Add(negatedAbility);
                            }
                        }
                    }
                }
            }

            stitchedCard.Mods.Add(mod);

            return stitchedCard;
        }

        /// <summary>
        /// Reads a non-public instance field by name through reflection. If the object's runtime
        /// type has no such field, it logs and returns default(T).
        /// </summary>
        private T GetPrivateField<T>(object obj, string fieldName)
        {
            FieldInfo field =
                obj.GetType().GetField(
                    fieldName,
                    BindingFlags.Instance | BindingFlags.NonPublic
                );

            if (field == null)
            {
                Debug.LogError("Could not find field: " + fieldName);
                return default(T);
            }

            return (T)field.GetValue(obj);
        }

        /// <summary>
        /// Spawns the stitched card into the hand, moves it into view and waits for the player to
        /// click it.
        /// </summary>
        private IEnumerator ShowFinalCard(CardInfo info)
        {
            Singleton<CardSpawner>.Instance.SpawnCardToHand(info, new Vector3(0f, 6f, 2.5f));

            // PlayerHand keeps the card object it is drawing in its private _cardInHandBeingDrawn
            // field; polling once per frame until that field is set yields the spawned card's
            // object.
            GameObject drawnCardObject = GetPrivateField<GameObject>(
                Singleton<PlayerHand>.Instance,
                "_cardInHandBeingDrawn"
            );

            while (drawnCardObject == null)
            {
                yield return null;
                drawnCardObject = GetPrivateField<GameObject>(
                    Singleton<PlayerHand>.Instance,
                    "_cardInHandBeingDrawn"
                );
            }

            SelectableCard card = drawnCardObject.GetComponent<SelectableCard>();
            // Clicking this card is what adds the stitched card to the deck.
            card.OnCardSelected = OnCardFinalSelected;

            Vector3 pos = new Vector3(-3f, 5.3f, -6.4f);

            LeshyAnimationController.Instance.PlayPrepareSpecialAbility();

            yield return new WaitForSeconds(0.1f);

            card.MoveToPosition(pos, 2f);

            yield return new WaitForSeconds(0.1f);

            Singleton<ViewManager>.Instance.SwitchToView(View.DefaultCentered, false, false);
            Singleton<PlayerHand>.Instance.firstChosenSacrifice = card;
            LeshyAnimationController.Instance.EyeAnimationsDisabled = true;

            yield return new WaitForSeconds(0.15f);

            InteractablePileCardSlot pile =
            UnityEngine.Object.FindObjectOfType<InteractablePileCardSlot>();

            pile.ConfigureForPileOfCards(new List<CardInfo>(), 0.2f);

            // Blocks until OnCardFinalSelected has run; nothing else ends this wait.
            yield return new WaitUntil(CurrentCardFinalSelected);

            Physics.SyncTransforms();

            yield return new WaitForSeconds(0.15f);

            // Eye animations turned off above come back only after the click.
            LeshyAnimationController.Instance.EyeAnimationsDisabled = false;
        }

        private static readonly BindingFlags PrivateInstance =
            BindingFlags.Instance | BindingFlags.NonPublic;

        private static void SetPrivateField(object target, string fieldName, object value)
        {
            FieldInfo field =
                target.GetType().GetField(
                    fieldName,
                    PrivateInstance
                );

            if (field == null)
            {
                Debug.LogError("[GALROVIA Node] Could not find private CardInfo field: " + fieldName);
                return;
            }

            field.SetValue(target, value);
        }

        /// <summary>
        /// The stitched card and whether its click has been handled; both are reset at the start of
        /// each visit.
        /// </summary>
        private CardInfo finalCard;
        private bool finalCardSelected;

        /// <summary>
        /// Handles only the first click and adds a clone of the clicked card's info to the run's
        /// deck.
        /// </summary>
        private void OnCardFinalSelected(SelectableCard card)
        {
            if (finalCardSelected)
            {
                return;
            }

            finalCardSelected = true;
            RunState.Run.playerDeck.AddCard(card.Info.Clone() as CardInfo);
        }

        private bool CurrentCardFinalSelected()
        {
            return finalCardSelected;
        }
    }
}
