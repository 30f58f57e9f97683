// Replacement of InscryptionAPI's sigil registry (AbilityManager), ExtendedAbilityBehaviour and
// ExtendedActivatedAbilityBehaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace InscryptionAPI.Card
{
    public static class AbilityManager
    {
        public class FullAbility
        {
            public Ability Id { get; internal set; }
            public AbilityInfo Info { get; internal set; }
            public Type AbilityBehavior { get; internal set; }
            public Texture Texture { get; internal set; }
            public string ModGUID { get; internal set; }

            public FullAbility(string modGuid, Ability id, AbilityInfo info, Type behaviour, Texture texture)
            {
                ModGUID = modGuid;
                Id = id;
                Info = info;
                AbilityBehavior = behaviour;
                Texture = texture;
            }
        }

        private static List<FullAbility> baseGameAbilities;

        /// <summary>The vanilla sigils, with their infos.</summary>
        public static List<FullAbility> BaseGameAbilities => baseGameAbilities ??= AbilitiesUtil.AllAbilities
            .Where(i => i.ability < Ability.NUM_ABILITIES)
            .Select(i => new FullAbility(null, i.ability, i, CardTriggerHandler.GetBehaviourType(i.ability), null)).ToList();

        public static readonly List<FullAbility> NewAbilities = new List<FullAbility>();

        /// <summary>Registers a sigil: it gets a new Ability value, and cards carrying it get the behaviour.</summary>
        public static FullAbility Add(string guid, AbilityInfo info, Type behavior, Texture tex)
        {
            // Ids here are NUM_ABILITIES + 1 plus the number of sigils already added, so an id
            // depends on the order of Add calls. InscryptionAPI instead takes the value from its
            // GuidManager, keyed by mod GUID and sigil name.
            var id = (Ability)((int)Ability.NUM_ABILITIES + 1 + NewAbilities.Count);
            info.ability = id;
            var full = new FullAbility(guid, id, info, behavior, tex);
            NewAbilities.Add(full);
            AbilitiesUtil.AllAbilities.Add(info);
            return full;
        }

        [HarmonyPatch(typeof(CardTriggerHandler), nameof(CardTriggerHandler.GetBehaviourType))]
        private static class BehaviourTypePatch
        {
            private static void Postfix(Ability ability, ref Type __result)
            {
                FullAbility full = NewAbilities.FirstOrDefault(a => a.Id == ability);
                if (full != null) __result = full.AbilityBehavior;
            }
        }
    }

    /// <summary>A sigil behaviour with the library's extra hooks (passive buffs).</summary>
    public abstract class ExtendedAbilityBehaviour : AbilityBehaviour
    {
        /// <summary>Power this sigil adds to (or takes from) the target while both are on the board.</summary>
        public virtual int GetPassiveAttackBuff(PlayableCard target) => 0;

        [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.GetPassiveAttackBuffs))]
        private static class PassiveAttackPatch
        {
            private static void Postfix(PlayableCard __instance, ref int __result)
            {
                if (!__instance.OnBoard) return;
                foreach (PlayableCard card in Singleton<BoardManager>.Instance.CardsOnBoard)
                    foreach (ExtendedAbilityBehaviour b in card.GetComponents<ExtendedAbilityBehaviour>())
                        __result += b.GetPassiveAttackBuff(__instance);
            }
        }
    }

    /// <summary>An activated sigil whose click costs StartingBonesCost bones.</summary>
    public abstract class ExtendedActivatedAbilityBehaviour : ActivatedAbilityBehaviour
    {
        public virtual int StartingBonesCost => 0;

        public override int BonesCost => StartingBonesCost;
    }
}
