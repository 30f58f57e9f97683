/*
 * Holds the plugin entry point, the Enrage sigil and two variable-attack stat icons, Imitator and
 * Sage. EnragePlugin.Awake registers every sigil and icon of the mod and then applies all Harmony
 * patches. The Enrage sigil gives +1 Power to each card its owner damages. Imitator's value comes
 * from ImitatorAttackTracker, a static dictionary keyed by card: Imitator adds its card on Awake
 * and removes it on OnDestroy, and ImitatorAttackPatch writes into it after each slot attack
 * finishes. Sage recomputes its value on each request by counting sigils on every occupied slot of
 * both sides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using GALROVIA.DoubleDraw;
using GALROVIA.Arbiter;
using GALROVIA.WaterMusic;
using GALROVIA.Molting;
using GALROVIA.Osteophagia;
using GALROVIA.WondrousBrush;
using GALROVIA.ArmorStrike;
using GALROVIA.EnrageArmor;
using GALROVIA.ForcedMarch;
using GALROVIA.Lightning;
using GALROVIA.TwistedGrowth;
using GALROVIA.FatalBargain;
using GALROVIA.Hover;

namespace GALROVIA.Enrage
{
    public static class EnrageAPI
    {
        /// <summary>
        /// Set by Init; EnrageBehaviour reads its Id, so Init must have run before any Enrage card
        /// triggers.
        /// </summary>
        public static AbilityManager.FullAbility ability;
        public static Ability EnrageAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Enrage";
            info.rulebookName = "Enrage";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };
            info.powerLevel = -2;
            info.opponentUsable = false;
            info.canStack = false;
            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Enrage.png", FilterMode.Point);
            Texture2D pixelTex = TextureHelper.GetImageAsTexture(
                "GalroVia_Enrage_px.png",
                FilterMode.Point
            );
            // Without the pixel image the pixel icon stays unset, while the normal texture is
            // still registered.
            if (pixelTex != null)
            {
                info.pixelIcon = Sprite.Create(
                    pixelTex,
                    new Rect(0f, 0f, pixelTex.width, pixelTex.height),
                    new Vector2(0.5f, 0.5f)
                );
            }

            // Same reflection route as the other sigils; a missing field leaves the description
            // unset.
            FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (descField != null)
            {
                descField.SetValue(info, "When [creature] deals damage, the target gains 1 Power.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(EnrageBehaviour),
                tex
            );

            EnrageAbility = info.ability;
        }
    }

    public class EnrageBehaviour : AbilityBehaviour
    {
        public override Ability Ability => EnrageAPI.ability.Id;

        public override bool RespondsToDealDamage(int amount, PlayableCard target)
        {
            if (Card == null) return false;
            // Only positive damage to an existing target triggers the sigil.
            if (amount <= 0) return false;
            if (target == null) return false;
            return true;
        }

        public override IEnumerator OnDealDamage(int amount, PlayableCard target)
        {
            yield return PreSuccessfulTriggerSequence();

            if (Card == null || target == null) yield break;

            // A new temporary mod is added per hit, so buffs add up: a 2-Power target damaged
            // twice by Enrage cards ends at 4 Power.
            CardModificationInfo mod = new CardModificationInfo();
            mod.attackAdjustment = 1;
            target.AddTemporaryMod(mod);

            yield return new WaitForSeconds(0.15f);
        }
    }
    
    /// <summary>
    /// Stat icon whose attack is the last value ImitatorAttackTracker recorded for this card, with
    /// no effect on health.
    /// </summary>
    public class Imitator : VariableStatBehaviour
    {
        public static SpecialStatIcon iconType;

        public static void Init()
        {
            StatIconInfo info = ScriptableObject.CreateInstance<StatIconInfo>();
            info.rulebookName = "Imitator";
            info.rulebookDescription =
                "This creature's attack is equal to the attack of the creature that attacked most recently while it was on the board.";
            info.iconGraphic = TextureHelper.GetImageAsTexture("imitator.png", FilterMode.Point);
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };
            info.appliesToAttack = true;
            info.appliesToHealth = false;

            StatIconManager.FullStatIcon icon = StatIconManager.Add(
                "GALROVIA",
                info,
                typeof(Imitator)
            );
            iconType = icon.Id;
        }

        protected override SpecialStatIcon IconType => iconType;

        protected override int[] GetStatValues()
        {
            // -1 means no attack has been recorded for this card, or the card is unknown, and is
            // shown as 0; after another card attacks with 3 Power, this returns 3.
            int attack = ImitatorAttackTracker.GetAttack(PlayableCard);
            if (attack < 0)
            {
                attack = 0;
            }

            // The second entry is 0 because the icon does not apply to health.
            return new int[] { attack, 0 };
        }

        /// <summary>
        /// Registration starts the card at -1, so a newly placed Imitator does not pick up an older
        /// value.
        /// </summary>
        private void Awake()
        {
            if (PlayableCard != null)
            {
                ImitatorAttackTracker.Register(PlayableCard);
            }
        }

        /// <summary>
        /// Removing the entry keeps destroyed cards from staying as keys in the static dictionary.
        /// </summary>
        private void OnDestroy()
        {
            if (PlayableCard != null)
            {
                ImitatorAttackTracker.Unregister(PlayableCard);
            }
        }
    }

    [HarmonyPatch(typeof(CombatPhaseManager), "SlotAttackSlot")]
    public static class ImitatorAttackPatch
    {
        /// <summary>
        /// Harmony passes the original coroutine as result; draining it first replays every step of
        /// the attack, so the recording below happens only after the attack has fully resolved.
        /// </summary>
        [HarmonyPostfix]
        public static IEnumerator Postfix(IEnumerator result, CardSlot attackingSlot)
        {
            while (result.MoveNext())
            {
                yield return result.Current;
            }

            // An attacker that died or left its slot during its own attack records nothing.
            if (attackingSlot == null || attackingSlot.Card == null)
            {
                yield break;
            }

            PlayableCard attacker = attackingSlot.Card;
            // Attack is read after the attack, so changes made during it are included; an attacker
            // raised from 2 to 3 mid-attack is recorded as 3.
            int attackValue = attacker.Attack;

            List<PlayableCard> imitators = new List<PlayableCard>();
            // Imitators are gathered from both sides, so an opposing attack also sets the player's
            // Imitators and the reverse.
            foreach (CardSlot slot in BoardManager.Instance.GetSlots(true))
            {
                AddImitator(slot, imitators);
            }

            foreach (CardSlot slot in BoardManager.Instance.GetSlots(false))
            {
                AddImitator(slot, imitators);
            }

            foreach (PlayableCard imitator in imitators)
            {
                // An Imitator that attacks does not copy its own value and keeps the one from the
                // last other attacker.
                if (imitator == attacker)
                {
                    continue;
                }

                ImitatorAttackTracker.RecordAttack(imitator, attackValue);
            }
        }

        /// <summary>
        /// Adds the slot's card only if it is on the board, alive, carries an Imitator component
        /// and is not already listed.
        /// </summary>
        private static void AddImitator(CardSlot slot, List<PlayableCard> imitators)
        {
            if (slot == null || slot.Card == null)
            {
                return;
            }

            PlayableCard card = slot.Card;
            if (!card.OnBoard || card.Dead)
            {
                return;
            }

            Imitator imitator = card.GetComponent<Imitator>();
            if (imitator == null)
            {
                return;
            }

            if (!imitators.Contains(card))
            {
                imitators.Add(card);
            }
        }
    }

    /// <summary>
    /// Static map from card to the attack value last recorded for it, with -1 meaning none yet;
    /// entries persist until Unregister or Reset removes them.
    /// </summary>
    public static class ImitatorAttackTracker
    {
        private static Dictionary<PlayableCard, int> LastAttackValues =
            new Dictionary<PlayableCard, int>();

        public static void Register(PlayableCard card)
        {
            if (card == null)
            {
                return;
            }

            // A repeated Register keeps the existing value instead of resetting it to -1.
            if (LastAttackValues.ContainsKey(card))
            {
                return;
            }

            LastAttackValues.Add(card, -1);
        }

        public static int GetAttack(PlayableCard card)
        {
            if (card == null)
            {
                return -1;
            }

            int value;
            if (LastAttackValues.TryGetValue(card, out value))
            {
                return value;
            }

            // An unknown card returns -1, the same as a registered card with no record.
            return -1;
        }

        public static void RecordAttack(PlayableCard card, int attack)
        {
            if (card == null)
            {
                return;
            }

            // Creates the entry when missing, so a card that never registered can still be
            // tracked.
            if (!LastAttackValues.ContainsKey(card))
            {
                LastAttackValues.Add(card, -1);
            }

            LastAttackValues[card] = attack;
        }

        public static void Unregister(PlayableCard card)
        {
            if (card == null)
            {
                return;
            }

            LastAttackValues.Remove(card);
        }

        public static void Reset()
        {
            LastAttackValues.Clear();
        }
    }

    [BepInPlugin("GALROVIA.Enrage", "GALROVIA Enrage", "1.0.0")]
    public class EnragePlugin : BaseUnityPlugin
    {
        /// <summary>
        /// Each Init registers its content with the API; PatchAll then applies every [HarmonyPatch]
        /// class in this assembly, including those for Imitator, Enrage Armor, Fatal Bargain and
        /// Forced March.
        /// </summary>
        private void Awake()
        {
            EnrageAPI.Init();
            DoubleDrawAPI.Init();
            ArbiterAPI.Init();
            WaterMusicAPI.Init();
            MoltingAPI.Init();
            Imitator.Init();
            SageBehaviour.Init();
            OsteophagiaAPI.Init();
            WondrousBrushAPI.Init();
            ArmorStrikeAPI.Init();
            EnrageArmorAPI.Init();
            ForcedMarchAPI.Init();
            LightningAPI.Init();
            TwistedGrowthAPI.Init();
            FatalBargainAPI.Init();
            HoverAPI.Init();
            
            Harmony harmony = new Harmony(
                "GALROVIA.Enrage"
            );
            harmony.PatchAll();
        }
    }
    
    /// <summary>
    /// Stat icon whose attack is the total sigil count over every occupied slot on both sides, its
    /// own card included.
    /// </summary>
    public class SageBehaviour : VariableStatBehaviour
    {
        public static SpecialStatIcon iconType;

        public static void Init()
        {
            StatIconInfo info = ScriptableObject.CreateInstance<StatIconInfo>();
            info.rulebookName = "Sage";
            info.rulebookDescription =
                "This creature's Power is equal to the number of sigils on all creatures on the board.";
            info.iconGraphic = TextureHelper.GetImageAsTexture("sage.png", FilterMode.Point);
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };
            info.appliesToAttack = true;
            info.appliesToHealth = false;

            StatIconManager.FullStatIcon icon = StatIconManager.Add(
                "GALROVIA",
                info,
                typeof(SageBehaviour)
            );
            iconType = icon.Id;
        }

        protected override SpecialStatIcon IconType => iconType;

        /// <summary>
        /// Recomputed on each call from the live board: the Sage card with 1 sigil, an ally with 2
        /// and an opposing card with 1 base sigil plus a temporary mod granting 1 gives 5.
        /// </summary>
        protected override int[] GetStatValues()
        {
            int total = 0;

            foreach (CardSlot slot in BoardManager.Instance.GetSlots(true))
            {
                if (slot.Card != null)
                {
                    total += GetSigilCount(slot.Card);
                }
            }

            foreach (CardSlot slot in BoardManager.Instance.GetSlots(false))
            {
                if (slot.Card != null)
                {
                    total += GetSigilCount(slot.Card);
                }
            }

            return new int[] { total, 0 };
        }

        /// <summary>
        /// Counts base sigils from Info.Abilities plus abilities granted by each temporary mod;
        /// every list entry counts, so a repeated ability counts once per appearance.
        /// </summary>
        private int GetSigilCount(PlayableCard card)
        {
            if (card == null)
            {
                return 0;
            }

            int count = 0;

            if (card.Info != null && card.Info.Abilities != null)
            {
                count += card.Info.Abilities.Count;
            }

            if (card.TemporaryMods != null)
            {
                foreach (CardModificationInfo mod in card.TemporaryMods)
                {
                    if (mod != null && mod.abilities != null)
                    {
                        count += mod.abilities.Count;
                    }
                }
            }

            return count;
        }

    }
}
