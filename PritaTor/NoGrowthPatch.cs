/*
 * Under the No Growth challenge, takes over Evolve.OnUpkeep for living player cards: a card that
 * reaches its evolve turn count gains +1/+1 and has its Evolve sigil hidden. Prefix decides
 * whether the vanilla upkeep runs. NoGrowthOnUpkeep advances the private turn counter through a
 * field reference, updates the countdown icon and, at the threshold, grows the card.
 * ProcessedEvolves records each Evolve component that has grown, and later upkeeps for it get an
 * empty sequence.
 */
using DiskCardGame;
using HarmonyLib;
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace PritaTor
{
    [HarmonyPatch(typeof(Evolve), "OnUpkeep")]
    public static class NoGrowthPatch
    {
        /// <summary>
        /// Private members reached by reflection; if the Card property is missing, GetCard returns
        /// null and the vanilla upkeep runs, and if PreSuccessfulTriggerSequence is missing, that
        /// step yields nothing.
        /// </summary>
        private static readonly AccessTools.FieldRef<Evolve, int> NumTurnsInPlay =
            AccessTools.FieldRefAccess<Evolve, int>("numTurnsInPlay");

        private static readonly MethodInfo PreSuccessfulTriggerSequenceMethod =
            AccessTools.Method(typeof(AbilityBehaviour), "PreSuccessfulTriggerSequence");
        private static readonly PropertyInfo CardProperty =
            AccessTools.Property(typeof(AbilityBehaviour), "Card");
        /// <summary>
        /// Entries are added at growth and not removed here, so each Evolve component grows at most
        /// once.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<Evolve> ProcessedEvolves =
            new System.Collections.Generic.HashSet<Evolve>();

        [HarmonyPrefix]
        public static bool Prefix(Evolve __instance, bool playerUpkeep, ref IEnumerator __result)
        {
            if (__instance == null)
            {
                return true;
            }

            if (ChallengeRegistry.NoGrowthChallenge == null || AscensionSaveData.Data == null)
            {
                return true;
            }

            if (!AscensionSaveData.Data.ChallengeIsActive(ChallengeRegistry.NoGrowthChallenge.challengeType))
            {
                return true;
            }

            PlayableCard card = GetCard(__instance);

            if (card == null || card.Dead)
            {
                return true;
            }

            if (card.OpponentCard)
            {
                return true;
            }

            if (ProcessedEvolves.Contains(__instance))
            {
                __result = EmptySequence();
                return false;
            }

            __result = NoGrowthOnUpkeep(__instance, card, playerUpkeep);
            return false;
        }

        private static IEnumerator EmptySequence()
        {
            yield break;
        }

        private static PlayableCard GetCard(Evolve evolve)
        {
            if (evolve == null || CardProperty == null)
            {
                return null;
            }

            return CardProperty.GetValue(evolve, null) as PlayableCard;
        }

        private static IEnumerator NoGrowthOnUpkeep(
            Evolve evolve,
            PlayableCard card,
            bool playerUpkeep)
        {
            if (evolve == null || card == null || card.Dead)
            {
                yield break;
            }

            // Only player cards reach this point, so this ends the sequence on the opponent's
            // upkeep, and the count advances only on the player's upkeep.
            if (card.OpponentCard == playerUpkeep)
            {
                yield break;
            }

            // Cards with no evolve parameters count as needing one turn.
            int turnsToEvolve =
                card.Info != null && card.Info.evolveParams != null
                    ? card.Info.evolveParams.turnsToEvolve
                    : 1;

            int numTurnsInPlay = NumTurnsInPlay(evolve);

            numTurnsInPlay++;

            NumTurnsInPlay(evolve) = numTurnsInPlay;

            // Example: with turnsToEvolve 3, a stored count of 0 becomes 1 and icon 2 is shown.
            // The next player upkeep shows 1. The third gives 3 - 3 = 0, raised to 1, and since 3
            // is not below 3 the card grows.
            int remaining = Mathf.Max(1, turnsToEvolve - numTurnsInPlay);

            card.RenderInfo.OverrideAbilityIcon(
                Ability.Evolve,
                ResourceBank.Get<Texture>(
                    "Art/Cards/AbilityIcons/ability_evolve_" + remaining.ToString()));

            card.RenderCard();

            if (numTurnsInPlay < turnsToEvolve)
            {
                yield break;
            }

            ChallengeActivationUI.TryShowActivation(ChallengeRegistry.NoGrowthChallenge.challengeType);

            // Marked before the yields below, so an upkeep that fires while this sequence is still
            // running gets the empty sequence.
            ProcessedEvolves.Add(evolve);

            yield return InvokePreSuccessfulTriggerSequence(evolve);

            // Checked again after the trigger sequence, which can span several frames; a card that
            // died in the meantime gets no growth.
            if (card == null || card.Dead)
            {
                yield break;
            }

            ViewManager.Instance.SwitchToView(View.Board, false, false);

            yield return new WaitForSeconds(0.15f);

            card.Anim.PlayTransformAnimation();

            yield return new WaitForSeconds(0.15f);

            // The +1/+1 comes from a temporary mod, not from a change to the card's info.
            CardModificationInfo growth =
                new CardModificationInfo
                {
                    attackAdjustment = 1,
                    healthAdjustment = 1,
                    singletonId = "GALROVIA_NoGrowth_StatIncrease"
                };

            card.AddTemporaryMod(growth);

            HideEvolve(card);

            card.OnStatsChanged();
            card.RenderCard();
            card.UpdateFaceUpOnBoardEffects();

            yield return ChallengeDialogueManager.ShowFirstTime(
                "No Growth",
                "They were meant to evolve... but only an echo answered.");
        }

        private static void HideEvolve(PlayableCard card)
        {
            if (card == null || card.Status == null)
            {
                return;
            }

            // The list is created if missing, and the Contains check stops repeated calls from
            // adding Evolve twice.
            if (card.Status.hiddenAbilities == null)
            {
                card.Status.hiddenAbilities = new System.Collections.Generic.List<Ability>();
            }

            if (!card.Status.hiddenAbilities.Contains(Ability.Evolve))
            {
                card.Status.hiddenAbilities.Add(Ability.Evolve);
            }

            card.RenderInfo.OverrideAbilityIcon(Ability.Evolve, null);
            card.RenderCard();
        }

        private static IEnumerator InvokePreSuccessfulTriggerSequence(Evolve evolve)
        {
            if (evolve == null || PreSuccessfulTriggerSequenceMethod == null)
            {
                yield break;
            }

            object result = PreSuccessfulTriggerSequenceMethod.Invoke(evolve, null);

            IEnumerator sequence = result as IEnumerator;

            if (sequence == null)
            {
                yield break;
            }

            while (sequence.MoveNext())
            {
                yield return sequence.Current;
            }
        }
    }
}
