/*
 * BepInEx entry point. It registers five card appearance behaviours, then three pelt tiers (Broken
 * here, Holy and Pure through their Initialize methods), then applies the assembly's Harmony
 * patches. Every step runs in one try block, so the first exception is logged and the later steps
 * are skipped. A Broken pelt offer gets a modification that lowers attack by 1 or health by 2, or
 * negates one ability, and renames the card "Broken …". Two helpers report whether a given pelt is
 * in the player's hand.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Dialogue;
using InscryptionAPI.Pelts;
using InscryptionAPI.Pelts.Extensions;
using System;
using System.Collections.Generic;
using UnityEngine;
using DiskCardGame;
using GALROVIA.Pelt;

namespace GALROVIA.Pelt
{
    /// <summary>
    /// These literals repeat PluginGuid, PluginName and PluginVersion below; keep them equal,
    /// because Harmony and the pelt registrations use the constants.
    /// </summary>
    [BepInPlugin("GALROVIA.Pelt", "TorraLin", "1.0.0")]
    // The pelt cards come from the card pack, so its loader runs first.
    [BepInDependency("MADH.inscryption.JSONLoader", BepInDependency.DependencyFlags.SoftDependency)]
    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "GALROVIA.Pelt";
        public const string PluginName = "TorraLin";
        public const string PluginVersion = "1.0.0";

        /// <summary>
        /// Both are set at the start of Awake, before any registration that might log.
        /// </summary>
        internal static Plugin Instance;
        internal static ManualLogSource Log;

        // Card / mod names
        private const string BrokenPeltName = "GALROVIA_BROKEN_PELT";
        /// <summary>
        /// Must match HolyPelt.HolyPeltName; HasHolyPeltInHand compares hand cards against it.
        /// </summary>
        private const string HolyPeltName = "GALROVIA_HOLY_PELT";
        /// <summary>
        /// Marks a card as already broken; ModifyBrokenCard looks for this id before adding
        /// anything.
        /// </summary>
        private const string BrokenModificationId = "GALROVIA_BROKEN_PELT_MOD";
         
        private void Awake()
        {
            Instance = this;
            Log = Logger;

            try
            {
                // Each Add returns a registration whose Id is copied into that behaviour's static
                // ID field, so the behaviour can be referred to by that value.
                var rainbowEmission = CardAppearanceBehaviourManager.Add(PluginGuid, "RainbowEmission", typeof(RainbowEmission));
                RainbowEmission.ID = rainbowEmission.Id;
                var sacredSilver = CardAppearanceBehaviourManager.Add(PluginGuid, "SacredSilver", typeof(SacredSilver));
                SacredSilver.ID = sacredSilver.Id;
                var eerieForestBackground = CardAppearanceBehaviourManager.Add(PluginGuid, "GalroVia_Eerie_Forest_Background", typeof(GalroViaEerieForestBackground));
                GalroViaEerieForestBackground.ID = eerieForestBackground.Id;
				var plantBackground = CardAppearanceBehaviourManager.Add(PluginGuid, "GalroVia_Plant_Background", typeof(GalroViaPlantBackground));
                GalroViaPlantBackground.ID = plantBackground.Id;
				var mythBackground = CardAppearanceBehaviourManager.Add(PluginGuid, "GalroVia_Myth_Background", typeof(GalroViaMythBackground));
                GalroViaMythBackground.ID = mythBackground.Id;
                RegisterBrokenPelt();
                HolyPelt.Initialize();
                PurePelt.Initialize();

                // Runs last: PatchAll applies every [HarmonyPatch] class in this assembly, so an
                // earlier exception leaves the game unpatched.
                Harmony harmony = new Harmony(PluginGuid);
                harmony.PatchAll();
            }
            catch (Exception ex)
            {
                Log.LogError("[TorraLin] Initialization failed: " + ex);
            }
        }

      private void RegisterBrokenPelt()
        {
            CardInfo peltCard = CardLoader.GetCardByName(BrokenPeltName);
            // If the card pack has not loaded the card, the pelt is never registered and only an
            // error is logged.
            if (peltCard == null)
            {
                Log.LogError("[TorraLin] Could not find card: GALROVIA_BROKEN_PELT");
                return;
            }

            // Selects trader-offer cards that can be broken.
            Func<List<CardInfo>> baseCardSelector = () =>
            {
                List<CardInfo> cards = CardLoader.GetUnlockedCards(CardMetaCategory.TraderOffer, CardTemple.Nature);
                // Keeps only cards that ModifyBrokenCard can actually weaken, so every offer can
                // change.
                cards.RemoveAll(card => !CanBeBroken(card));
                return cards;
            };

            PeltManager.PeltData data = PeltManager.New(
                _namespace: PluginGuid,
                replacedCard: peltCard,
                baseCardSelector: baseCardSelector,
                buyPrice: 1,
                sellPrice: 0,
                weight: 8
            );

            data.isSoldByTrapper = false;
            data.peltTierName = "Broken";

            DialogueManager.GenerateTraderPeltsEvent(
                peltId: PluginGuid,
                data: data,
                dialogue: new List<CustomLine>
                {
                    "What good do you think I have to offer you?"
                }
            );

            // The trader calls ModifyBrokenCard on each offered card from this pelt's pool.
            data.SetModifyCardChoiceAtTrader(ModifyBrokenCard);

            Log.LogInfo("[TorraLin] Registered GALROVIA_BROKEN_PELT.");
        }

        /// <summary>
        /// Follows the same tests as ModifyBrokenCard: attack above 0, health above 2, or at least
        /// one ability. For example, a 0/2 card with no abilities is left out.
        /// </summary>
        private static bool CanBeBroken(CardInfo cardInfo)
        {
            if (cardInfo == null)
                return false;

            // Has an attack bonus pool.
            if (cardInfo.Attack > 0)
                return true;

            // Has a health bonus pool. The minimum-health clamp means this must be above 2.
            if (cardInfo.Health > 2)
                return true;

            // No ability means no possible ability change.
            if (cardInfo.Abilities != null && cardInfo.Abilities.Count > 0)
                return true;

            return false;
        }

        private static void ModifyBrokenCard(CardInfo cardInfo)
        {
            if (cardInfo == null)
                return;

            // Avoid stacking multiple Broken modifications if the same card is queried repeatedly.
            if (cardInfo.Mods != null)
            {
                // Null entries are skipped; finding BrokenModificationId means the card was
                // already broken, so nothing is added.
                foreach (CardModificationInfo mod in cardInfo.Mods)
                {
                    if (mod == null)
                        continue;

                    if (mod.singletonId == BrokenModificationId)
                        return;
                }
            }

            int baseAttack = cardInfo.Attack;
            int baseHealth = cardInfo.Health;

            bool canLowerAttack = baseAttack > 0;
            // Health must be above 2 so the -2 still leaves at least 1; for example, 3 becomes 1,
            // while 2 would drop to 0.
            bool canLowerHealth = baseHealth > 2;

            CardModificationInfo brokenMod = new CardModificationInfo();

            // Random.Range with integers excludes the upper bound, so it returns 0 or 1. For
            // example, a 2/3 card becomes 1/3 or 2/1 with equal odds.
            if (canLowerAttack && canLowerHealth)
            {
                // If both options are possible, randomize which stat is damaged.
                if (UnityEngine.Random.Range(0, 2) == 0)
                    brokenMod.attackAdjustment = -1;
                else
                    brokenMod.healthAdjustment = -2;
            }
            else if (canLowerAttack)
            {
                brokenMod.attackAdjustment = -1;
            }
            else if (canLowerHealth)
            {
                brokenMod.healthAdjustment = -2;
            }
            else
            {
                // If attack and health are already minimum or absent, remove one random ability.
                RemoveRandomAbility(cardInfo, brokenMod);
            }

            // Falls back to the internal card name when no localized display name exists.
            string oldName = cardInfo.DisplayedNameLocalized;
            if (string.IsNullOrEmpty(oldName))
                oldName = cardInfo.name;

            // The template is translated before the name is inserted, so a translation can place
            // the name anywhere. For example, a card shown as "X" becomes "Broken X".
            brokenMod.nameReplacement = string.Format(Localization.Translate("Broken {0}"), oldName);
            brokenMod.singletonId = BrokenModificationId;

            if (cardInfo.Mods == null)
                cardInfo.Mods = new List<CardModificationInfo>();

            // Added to the Mods of the CardInfo passed in, together with the singleton id that the
            // early check above looks for next time.
            cardInfo.Mods.Add(brokenMod);
        }

        private static void RemoveRandomAbility(CardInfo cardInfo, CardModificationInfo brokenMod)
        {
            if (cardInfo.Abilities == null || cardInfo.Abilities.Count == 0)
                return;

            List<Ability> removable = new List<Ability>(cardInfo.Abilities);
            if (removable.Count == 0)
                return;

            // Picks uniformly from a copy of the list; with 3 abilities, the index is 0, 1 or 2.
            Ability chosen = removable[UnityEngine.Random.Range(0, removable.Count)];

            // Replaces any earlier list on this mod with one that holds only the chosen ability as
            // negated.
            brokenMod.negateAbilities = new List<Ability>();
            brokenMod.negateAbilities.Add(chosen);
        }

        /// <summary>
        /// Scans the current hand for a card whose internal name is BrokenPeltName; it returns
        /// false when no hand exists and skips null cards or cards with null info.
        /// </summary>
        internal static bool HasBrokenPeltInHand()
        {
            if (PlayerHand.Instance == null)
                return false;

            foreach (PlayableCard card in PlayerHand.Instance.CardsInHand)
            {
                if (card == null || card.Info == null)
                    continue;

                if (card.Info.name == BrokenPeltName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Same scan as HasBrokenPeltInHand, matching HolyPeltName instead.
        /// </summary>
        internal static bool HasHolyPeltInHand()
        {
            if (PlayerHand.Instance == null)
                return false;

            foreach (PlayableCard card in PlayerHand.Instance.CardsInHand)
            {
                if (card == null || card.Info == null)
                    continue;

                if (card.Info.name == HolyPeltName)
                    return true;
            }

            return false;
        }
    }
}
