// Replacement of InscryptionAPI's slot modifications (SlotModificationManager): a registered
// modification has a behaviour that a card slot carries while the slot has that modification.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using UnityEngine;

namespace InscryptionAPI.Slots
{
    public static class SlotModificationManager
    {
        public enum ModificationType { NoModification }

        public enum ModificationMetaCategory { Part1Rulebook }

        public class Info
        {
            public ModificationType ModificationType { get; internal set; }
            public Type SlotBehaviour { get; internal set; }
            public string RulebookName { get; internal set; }
        }

        public static readonly List<Info> AllModificationInfos = new List<Info>();

        public static ModificationType New(string modGuid, string modificationName, Type behaviour, Texture2D slotTexture)
        {
            var info = new Info { ModificationType = (ModificationType)(AllModificationInfos.Count + 1), SlotBehaviour = behaviour };
            AllModificationInfos.Add(info);
            return info.ModificationType;
        }

        public static ModificationType SetRulebook(this ModificationType type, string rulebookName, string rulebookDescription, Texture2D rulebookSprite, params ModificationMetaCategory[] categories)
        {
            Info info = AllModificationInfos.First(i => i.ModificationType == type);
            info.RulebookName = rulebookName;
            return type;
        }
    }

    public static class SlotModificationExtensions
    {
        /// <summary>The slot takes the modification: it carries that modification's behaviour instead of its old one,
        /// which hears the triggers that reach every receiver.</summary>
        public static IEnumerator SetSlotModification(this CardSlot slot, SlotModificationManager.ModificationType modType)
        {
            foreach (SlotModificationBehaviour old in slot.GetComponents<SlotModificationBehaviour>()) UnityEngine.Object.Destroy(old);
            Type behaviour = SlotModificationManager.AllModificationInfos.FirstOrDefault(i => i.ModificationType == modType)?.SlotBehaviour;
            if (behaviour == null) yield break;
            GlobalTriggerHandler.NonCardReceivers.Add((SlotModificationBehaviour)slot.gameObject.AddComponent(behaviour));
        }
    }

    /// <summary>The behaviour of a slot modification, on the slot's GameObject.</summary>
    public abstract class SlotModificationBehaviour : TriggerReceiver
    {
        public CardSlot Slot => GetComponent<CardSlot>();
    }
}
