// Replacement of InscryptionAPI's stat icon registry: a registered icon gets a new SpecialStatIcon
// value, and a card whose info shows it gets the icon's behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using HarmonyLib;

namespace InscryptionAPI.Card
{
    public static class StatIconManager
    {
        public class FullStatIcon
        {
            public SpecialStatIcon Id { get; internal set; }
            public StatIconInfo Info { get; internal set; }
            public Type VariableStatBehavior { get; internal set; }
        }

        public static readonly List<FullStatIcon> NewStatIcons = new List<FullStatIcon>();

        public static FullStatIcon Add(string guid, StatIconInfo info, Type behavior)
        {
            // The guid is ignored here. Ids count up from NUM_ICONS in the order Add is called,
            // whereas InscryptionAPI's GuidManager derives them from the guid and name.
            info.iconType = (SpecialStatIcon)((int)SpecialStatIcon.NUM_ICONS + 1 + NewStatIcons.Count);
            var full = new FullStatIcon { Id = info.iconType, Info = info, VariableStatBehavior = behavior };
            NewStatIcons.Add(full);
            return full;
        }

        [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.SetInfo))]
        private static class BehaviourPatch
        {
            private static void Postfix(PlayableCard __instance, CardInfo info)
            {
                FullStatIcon icon = NewStatIcons.FirstOrDefault(i => i.Id == info?.SpecialStatIcon);
                if (icon != null && !__instance.GetComponent(icon.VariableStatBehavior))
                    __instance.gameObject.AddComponent(icon.VariableStatBehavior);
            }
        }
    }
}
