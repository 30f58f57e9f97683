/*
 * Turns a card into another card as its life shield stack count changes, choosing among three
 * target cards named in its extended properties. The patch runs after each
 * PlayableCard.UpdateFaceUpOnBoardEffects call and computes the card's form from the stack count:
 * 0, 1, or 2 for two or more. When the form differs from the last one recorded, it starts
 * TransformAndRelease. That coroutine turns a face-down card face up, calls
 * ShieldTransform.Transform, and then puts a submerged card back face down if its new form has
 * Submerge. Transform replaces the CardInfo with a clone of the target and carries over copyable
 * mods, hidden abilities and the transform keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA
{
    public static class ShieldTransform
    {
        /// <summary>
        /// Extended property keys whose values are card names, one per form. They are read from the
        /// current CardInfo, which is why Transform writes them back after each swap.
        /// </summary>
        private const string NormalKey = "GALROVIA.ShieldTransform.Normal";
        private const string OneShieldKey = "GALROVIA.ShieldTransform.OneShield";
        private const string MultiShieldKey = "GALROVIA.ShieldTransform.MultiShield";

        /// <summary>
        /// Maps stacks to a form: 0 or fewer gives 0, exactly 1 gives 1, and any higher count gives
        /// 2, so 3 stacks give form 2. A null card or a null info also gives 0.
        /// </summary>
        public static int GetForm(PlayableCard card)
        {
            if (card == null || card.Info == null)
            {
                return 0;
            }

            int lifeShieldStacks = GetLifeShieldStacks(card);
            if (lifeShieldStacks <= 0)
            {
                return 0;
            }

            return lifeShieldStacks == 1 ? 1 : 2;
        }

        private static int GetLifeShieldStacks(PlayableCard card)
        {
            if (card == null)
            {
                return 0;
            }

            // Stacks come from the GALROVIA_LifeShield component on the card; a card without that
            // component counts as 0.
            GALROVIA_LifeShield shield = card.GetComponent<GALROVIA_LifeShield>();
            if (shield == null)
            {
                return 0;
            }

            return shield.GetStacks();
        }

        /// <summary>
        /// Returns the card named under the key for the given form, or null for an unknown form or
        /// a blank name. Example: form 1 on a card whose OneShield key holds 'X' returns
        /// CardLoader's card 'X'.
        /// </summary>
        public static CardInfo GetTargetCard(PlayableCard card, int form)
        {
            if (card == null || card.Info == null)
            {
                return null;
            }

            string key;
            switch (form)
            {
                case 0:
                    key = NormalKey;
                    break;
                case 1:
                    key = OneShieldKey;
                    break;
                case 2:
                    key = MultiShieldKey;
                    break;
                default:
                    return null;
            }

            string name = card.Info.GetExtendedProperty(key);
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            return CardLoader.GetCardByName(name);
        }

        public static IEnumerator Transform(PlayableCard card)
        {
            if (card == null || card.Info == null || card.Dead)
            {
                yield break;
            }

            // These values are saved before the swap because the new CardInfo is cloned from the
            // target and may lack them; hidden abilities are saved for the same reason.
            string oldTraits = card.Info.GetExtendedProperty("PelreVexs");
            string oldNormal = card.Info.GetExtendedProperty(NormalKey);
            string oldOne = card.Info.GetExtendedProperty(OneShieldKey);
            string oldMulti = card.Info.GetExtendedProperty(MultiShieldKey);

            List<Ability> oldHiddenAbilities = new List<Ability>();
            if (card.Status != null && card.Status.hiddenAbilities != null)
            {
                oldHiddenAbilities.AddRange(card.Status.hiddenAbilities);
            }

            List<CardModificationInfo> keptModifications = new List<CardModificationInfo>();
            foreach (CardModificationInfo mod in card.Info.Mods)
            {
                // Temporary mods stay on the card, and non-copyable mods are left out. Each kept mod
                // is cloned so that the new CardInfo does not share mod objects with the old one.
                if (mod == null || mod.nonCopyable)
                {
                    continue;
                }

                var clone = mod.Clone() as CardModificationInfo;
                if (clone != null)
                {
                    keptModifications.Add(clone);
                }
            }

            int form = GetForm(card);
            CardInfo target = GetTargetCard(card, form);
            if (target == null)
            {
                yield break;
            }

            // The card is already the target, so nothing changes; this happens when a form change
            // maps to the card currently shown.
            if (card.Info.name == target.name)
            {
                yield break;
            }

            // The target is cloned, and the kept mods are appended to the clone's list before the
            // swap.
            CardInfo newInfo = target.Clone() as CardInfo;
            if (newInfo == null)
            {
                yield break;
            }

            if (newInfo.Mods == null)
            {
                newInfo.Mods = new List<CardModificationInfo>();
            }

            foreach (var mod in keptModifications)
            {
                newInfo.Mods.Add(mod);
            }

            yield return card.TransformIntoCard(newInfo);
            yield return new WaitForSeconds(0.2f);

            // The card is checked again because it can die or lose its info during
            // TransformIntoCard or the pause after it.
            if (card == null || card.Dead || card.Info == null)
            {
                yield break;
            }

            // Only non-empty saved values are written, so a key the old card lacked does not clear
            // one the new card has.
            RestoreProperty(card.Info, "PelreVexs", oldTraits);
            RestoreProperty(card.Info, NormalKey, oldNormal);
            RestoreProperty(card.Info, OneShieldKey, oldOne);
            RestoreProperty(card.Info, MultiShieldKey, oldMulti);

            if (card.Status != null)
            {
                foreach (Ability ability in oldHiddenAbilities)
                {
                    // Each saved hidden ability is added back once; abilities already hidden on
                    // the new card are not added twice.
                    if (!card.Status.hiddenAbilities.Contains(ability))
                    {
                        card.Status.hiddenAbilities.Add(ability);
                    }
                }
            }

            // Trait behaviours are re-added for the new info, then stats and art are refreshed.
            // UpdateFaceUpOnBoardEffects is called so its postfixes see the new card; when the
            // call comes from TransformAndRelease, ShieldTransformPatch skips it because the card
            // is still in Transforming.
            GALROVIA.CardTraits.CardTraitInjector.AddTraitBehaviours(card);
            card.OnStatsChanged();
            card.RenderCard();
            card.UpdateFaceUpOnBoardEffects();

            yield return new WaitForSeconds(0.1f);
        }

        private static void RestoreProperty(CardInfo info, string key, string value)
        {
            if (info == null || string.IsNullOrEmpty(value))
            {
                return;
            }

            info.SetExtendedProperty(key, value);
        }
    }

    [HarmonyLib.HarmonyPatch(typeof(PlayableCard), "UpdateFaceUpOnBoardEffects")]
    public static class ShieldTransformPatch
    {
        /// <summary>
        /// LastForm holds the form last acted on per card; Transforming holds the cards with a
        /// transform coroutine in progress, so reentrant calls for them do nothing.
        /// </summary>
        private static readonly Dictionary<PlayableCard, int> LastForm = new Dictionary<PlayableCard, int>();
        private static readonly HashSet<PlayableCard> Transforming = new HashSet<PlayableCard>();

        [HarmonyLib.HarmonyPostfix]
        public static void Postfix(PlayableCard __instance)
        {
            PlayableCard card = __instance;
            if (card == null || card.Info == null || card.Dead)
            {
                return;
            }

            if (Transforming.Contains(card))
            {
                return;
            }

            if (!HasTransformConfiguration(card))
            {
                return;
            }

            int form = ShieldTransform.GetForm(card);
            // The first call for a card only records its form, and a transform starts on a later
            // call whose form differs. Example: a card enters with 0 stacks and then gains one; 0
            // is recorded first, then 1 differs and the card turns into its OneShield target.
            if (!LastForm.ContainsKey(card))
            {
                LastForm[card] = form;
                return;
            }

            if (LastForm[card] == form)
            {
                return;
            }

            // The card is marked before the coroutine starts, so the UpdateFaceUpOnBoardEffects
            // calls made inside the coroutine return early.
            Transforming.Add(card);
            card.StartCoroutine(TransformAndRelease(card));
        }

        private static IEnumerator TransformAndRelease(PlayableCard card)
        {
            bool wasSubmerged = false;

            try
            {
                if (card == null || card.Info == null || card.Dead)
                {
                    yield break;
                }

                // The face-down state is remembered so it can be restored after the swap; a
                // face-down card is turned face up and given half a second before the swap.
                wasSubmerged = card.FaceDown;
                if (wasSubmerged)
                {
                    card.SetFaceDown(false, false);
                    card.UpdateFaceUpOnBoardEffects();
                    yield return new WaitForSeconds(0.5f);

                    if (card == null || card.Dead)
                    {
                        yield break;
                    }
                }

                // Turns the card face up if it is face down at this point, whatever its state was
                // at the start.
                if (card.FaceDown)
                {
                    card.SetFaceDown(false, false);
                    card.UpdateFaceUpOnBoardEffects();
                    yield return new WaitForSeconds(0.3f);
                }

                yield return ShieldTransform.Transform(card);

                if (card == null || card.Dead || card.Info == null)
                {
                    yield break;
                }

                yield return new WaitForSeconds(0.5f);

                bool targetHasSubmerge = card.GetAbilityStacks(Ability.Submerge) > 0;

                // Only a card that started face down and whose new form has Submerge goes back
                // face down; every other card ends face up.
                if (wasSubmerged && targetHasSubmerge)
                {
                    card.SetCardbackSubmerged();
                    if (!card.FaceDown)
                    {
                        card.SetFaceDown(true, false);
                    }
                    yield return new WaitForSeconds(0.3f);
                }
                else
                {
                    if (card.FaceDown)
                    {
                        card.SetFaceDown(false, false);
                        card.UpdateFaceUpOnBoardEffects();
                        yield return new WaitForSeconds(0.3f);
                    }
                }

                // The form is read again instead of reusing the one that triggered the transform.
                // LastForm is written only here, so an early exit keeps the old value, and a later
                // call with the changed form tries again.
                LastForm[card] = ShieldTransform.GetForm(card);
            }
            finally
            {
                // Runs on each exit from the try, including the early yield breaks, so an early
                // exit does not leave the card marked as transforming.
                if (card != null)
                {
                    Transforming.Remove(card);
                }
            }
        }

        /// <summary>
        /// True when at least one of the three form keys names a card; only such cards are tracked.
        /// </summary>
        private static bool HasTransformConfiguration(PlayableCard card)
        {
            if (card == null || card.Info == null)
            {
                return false;
            }

            bool hasNormal = !string.IsNullOrWhiteSpace(
                card.Info.GetExtendedProperty("GALROVIA.ShieldTransform.Normal"));

            bool hasOne = !string.IsNullOrWhiteSpace(
                card.Info.GetExtendedProperty("GALROVIA.ShieldTransform.OneShield"));

            bool hasMulti = !string.IsNullOrWhiteSpace(
                card.Info.GetExtendedProperty("GALROVIA.ShieldTransform.MultiShield"));

            return hasNormal || hasOne || hasMulti;
        }
    }
}
