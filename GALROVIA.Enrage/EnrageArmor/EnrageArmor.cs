/*
 * Adds the Enrage Armor sigil: each time the API's ShieldManager.BreakShield runs for a living
 * card that has it, the card gains a +2 attack temporary mod. EnrageArmorAPI registers the sigil
 * and keeps its id in EnrageArmorAbility. EnrageArmorBehaviour only reports that id and defines no
 * triggers, so all of the effect happens in the Harmony postfix, which looks the sigil up by that
 * id.
 */
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.EnrageArmor
{
    public static class EnrageArmorAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability EnrageArmorAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Enrage Armor";
            info.rulebookName = "Enrage Armor";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part3Rulebook
            };
            info.powerLevel = 3;
            info.opponentUsable = false;
            info.canStack = false;
            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_EnrageArmor.png", FilterMode.Point);

            System.Reflection.FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (descField != null)
            {
                descField.SetValue(info, "Whenever [creature] loses 1 stack of DeathShield, it gains 2 Power.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(EnrageArmorBehaviour),
                tex
            );
            EnrageArmorAbility = info.ability;
        }
    }

    public class EnrageArmorBehaviour : AbilityBehaviour
    {
        public override Ability Ability => EnrageArmorAPI.EnrageArmorAbility;
    }

    [HarmonyPatch(typeof(InscryptionAPI.Card.ShieldManager), "BreakShield")]
    public static class EnrageArmorPatch
    {
        [HarmonyPostfix]
        public static void Postfix(PlayableCard target, int damage, PlayableCard attacker)
        {
            // A card that is already dead once its shield breaks gets nothing.
            if (target == null || target.Info == null || target.Dead)
                return;

            if (!target.HasAbility(EnrageArmorAPI.EnrageArmorAbility))
            {
                return;
            }

            CardModificationInfo mod = new CardModificationInfo();
            mod.attackAdjustment = 2;
            target.AddTemporaryMod(mod);

            if (target.Anim != null)
            {
                // Plays a short visual cue on the card when its animation controller exists.
                target.Anim.LightNegationEffect();
            }

            // Redraws the card so the new Power shows at once.
            target.RenderCard();
        }
    }
}
