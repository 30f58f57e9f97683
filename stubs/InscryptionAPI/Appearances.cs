// Replacement of InscryptionAPI's card appearance registry: a registered appearance gets a new
// Appearance value, and a card whose info lists it gets the behaviour component.
using System;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;

namespace InscryptionAPI.Card
{
    public static class CardAppearanceBehaviourManager
    {
        public class FullCardAppearanceBehaviour
        {
            public CardAppearanceBehaviour.Appearance Id { get; internal set; }
            public string Name { get; internal set; }
            public Type AppearanceBehaviour { get; internal set; }
        }

        public static readonly List<FullCardAppearanceBehaviour> NewAppearances = new List<FullCardAppearanceBehaviour>();

        public static FullCardAppearanceBehaviour Add(string guid, string behaviourName, Type behaviour)
        {
            var full = new FullCardAppearanceBehaviour
            {
                Id = CardAppearanceBehaviour.Appearance.NUM_APPEARANCES + 1 + NewAppearances.Count,
                Name = guid + "_" + behaviourName,
                AppearanceBehaviour = behaviour
            };
            NewAppearances.Add(full);
            return full;
        }

        /// <summary>A card gets the behaviour of each registered appearance its info lists.</summary>
        [HarmonyPatch(typeof(DiskCardGame.Card), nameof(DiskCardGame.Card.SetInfo))]
        private static class SetInfoPatch
        {
            private static void Postfix(DiskCardGame.Card __instance, CardInfo info)
            {
                if (info == null) return;
                foreach (FullCardAppearanceBehaviour full in NewAppearances)
                    if (info.appearanceBehaviour.Contains(full.Id) && __instance.GetComponent(full.AppearanceBehaviour) == null)
                        __instance.gameObject.AddComponent(full.AppearanceBehaviour);
            }
        }
    }
}
