/*
 * Gives a card an ability that makes it attack after it changes slots. On load, the plugin builds
 * and registers the ability, then applies Harmony patches. The behaviour remembers the slot its
 * card resolved into. When that card is later assigned a different slot, it updates that memory,
 * plays the trigger sequence and asks the combat resolver for one attack on the opposing slot.
 */
using BepInEx;
using HarmonyLib;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using BepInEx.Bootstrap;
using GALROVIA.Combat;

namespace GALROVIA.StrafeStrike
{
    [BepInPlugin("GALROVIA.StrafeStrike", "GALROVIA Strafe Strike", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        void Awake()
        {
            var harmony = new Harmony("GALROVIA.StrafeStrike");
            // Init runs first because it fills StrafeStrikeAPI.ability, which the behaviour's
            // Ability property dereferences; an unset field would throw there.
            StrafeStrikeAPI.Init();
            harmony.PatchAll();
            Logger.LogInfo("GALROVIA Strafe Strike Loaded");
        }
    }

    public static class StrafeStrikeAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            var info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Strafe Strike";
            info.rulebookName = "Strafe Strike";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part3Rulebook };
            info.powerLevel = 4;
            info.opponentUsable = true;
            info.canStack = false;

            var tex = TextureHelper.GetImageAsTexture("GalroVia_Strafe_Strike.png");
            var pix = TextureHelper.GetImageAsTexture("GalroVia_Strafe_Strike_px.png");
            if (pix != null)
                info.pixelIcon = Sprite.Create(pix, new Rect(0, 0, pix.width, pix.height), new Vector2(0.5f, 0.5f));

            // The description is written by reflection to a non-public instance field; if the
            // lookup finds nothing, the ability has no rulebook text.
            var field = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (field != null)
                field.SetValue(info, "After [creature] moves, it attacks.");

            ability = AbilityManager.Add("GALROVIA", info, typeof(StrafeStrikeBehaviour), tex);
        }
    }

    public class StrafeStrikeBehaviour : AbilityBehaviour
    {
        public override Ability Ability => StrafeStrikeAPI.ability.Id;

        /// <summary>
        /// Holds the card's previous slot; it stays null until the card resolves on the board, and
        /// while it is null no move triggers an attack.
        /// </summary>
        private CardSlot lastSlot;

        public override bool RespondsToResolveOnBoard()
        {
            return Card != null && !Card.Dead && Card.Slot != null;
        }

        public override IEnumerator OnResolveOnBoard()
        {
            if (Card == null || Card.Dead || Card.Slot == null)
                yield break;
            
            lastSlot = Card.Slot;
            yield break;
        }

        public override bool RespondsToOtherCardAssignedToSlot(PlayableCard otherCard)
        {
            if (Card == null || Card.Dead)
                return false;

            if (otherCard == null || otherCard.Dead)
                return false;
            // Reacts only when the assigned card is this card, so other cards moving do nothing.
            if (otherCard != Card)
                return false;

            if (lastSlot == null)
                return false;

            // Example: resolved in slot A, so lastSlot is A; moved to B, and B differs from A, so
            // it responds.
            if (Card.Slot == null || Card.Slot == lastSlot)
                return false;

            return true;
        }

        public override IEnumerator OnOtherCardAssignedToSlot(PlayableCard otherCard)
        {
            if (Card == null || Card.Dead || Card.Slot == null)
                yield break;
            if (otherCard == null || otherCard != Card || otherCard.Dead)
                yield break;

            var attackingSlot = Card.Slot;
            if (lastSlot == null || attackingSlot == lastSlot)
                yield break;

            // Set before yielding, so a repeat assignment to the same slot during the sequence
            // does not strike again.
            lastSlot = attackingSlot;

            yield return PreSuccessfulTriggerSequence();

            if (Card == null || Card.Dead || Card.Slot == null)
                yield break;

            // Read again because the trigger sequence yields, and the card may have died or moved
            // meanwhile.
            attackingSlot = Card.Slot;
            if (attackingSlot.opposingSlot != null)
            {
                yield return CustomAttackResolver.RequestAttack(attackingSlot, attackingSlot.opposingSlot);
            }
            yield return LearnAbility(0.25f);
        }
    }
}
