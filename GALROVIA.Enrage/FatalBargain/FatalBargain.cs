/*
 * Implements Fatal Bargain, a sigil that halts CardDrawPiles.DrawPhaseSequence while a card
 * carrying it sits in one of the player's slots. FatalBargainBehaviour only reports the registered
 * id; the effect lives in FatalBargainPatch, a prefix on the MoveNext of the iterator class behind
 * that coroutine. On each step it finds the CardDrawPiles that owns the running sequence, checks
 * the player's slots for the sigil and reads the piles' Exhausted flag. When the sigil is present
 * and the piles are not exhausted, it ends the sequence without running the step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.FatalBargain
{
    public static class FatalBargainAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability FatalBargainAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Fatal Bargain";
            info.rulebookName = "Fatal Bargain";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };
            info.powerLevel = -5;
            info.opponentUsable = false;
            info.canStack = false;
            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_FatalBargain.png", FilterMode.Point);

            FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
            if (descField != null)
            {
                descField.SetValue(info, "While [creature] is on the field, the player cannot draw a card at the start of each turn.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(FatalBargainBehaviour),
                tex
            );

            FatalBargainAbility = info.ability;
        }
    }

    public class FatalBargainBehaviour : AbilityBehaviour
    {
        public override Ability Ability => FatalBargainAPI.FatalBargainAbility;
    }
    
    [HarmonyPatch]
    public static class FatalBargainPatch
    {
        private static bool HasFatalBargain()
        {
            // With no board manager, the sigil counts as absent.
            if (BoardManager.Instance == null) return false;

            // Only the player's slots are searched, so an opposing card with the sigil has no
            // effect.
            var playerSlots = BoardManager.Instance.PlayerSlotsCopy;
            if (playerSlots == null) return false;

            foreach (var slot in playerSlots)
            {
                if (slot == null || slot.Card == null) continue;

                if (slot.Card.HasAbility(FatalBargainAPI.FatalBargainAbility))
                    return true;
            }

            return false;
        }
        
        /// <summary>
        /// Harmony calls this to choose the patched method: the nested type whose name begins with
        /// &lt;DrawPhaseSequence&gt; is the iterator class for that coroutine, and its MoveNext
        /// runs one step of it.
        /// </summary>
        static MethodBase TargetMethod()
        {
            Type stateMachineType = typeof(CardDrawPiles)
                .GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(t => t.Name.StartsWith("<DrawPhaseSequence>", StringComparison.Ordinal));

            if (stateMachineType == null)
            {
                return null;
            }

            return AccessTools.Method(stateMachineType, "MoveNext");
        }
        
        private static CardDrawPiles GetOwner(object stateMachine)
        {
            if (stateMachine == null) return null;

            // <>4__this is the field in which the iterator keeps the CardDrawPiles instance it
            // belongs to; if it is absent, the prefix lets the step run.
            FieldInfo f = AccessTools.Field(stateMachine.GetType(), "<>4__this");
            if (f == null) return null;

            return f.GetValue(stateMachine) as CardDrawPiles;
        }

        private static bool IsExhausted(CardDrawPiles piles)
        {
            if (piles == null) return false;

            // Exhausted is looked up as a property first and then as a field, by reflection on
            // every call; if neither exists, the piles count as not exhausted.
            var p = AccessTools.Property(typeof(CardDrawPiles), "Exhausted");
            if (p != null)
            {
                return Convert.ToBoolean(p.GetValue(piles, null));
            }

            var f = AccessTools.Field(typeof(CardDrawPiles), "Exhausted");
            if (f != null)
            {
                return Convert.ToBoolean(f.GetValue(piles));
            }

            return false;
        }
        
        [HarmonyPrefix]
        public static bool Prefix(object __instance, ref bool __result)
        {
            CardDrawPiles piles = GetOwner(__instance);
            if (piles == null) return true;

            if (!HasFatalBargain()) return true;

            if (IsExhausted(piles)) return true;

            __result = false;
            return false;
        }
    }
}
