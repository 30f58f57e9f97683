/*
 * Appends the GALROVIA_BEE trait to the PelreVexs property of the named base cards, so BeeHunter
 * treats them as Bees. Cards that are not found are skipped, and an empty property is set to the
 * tag alone. An existing list gets the tag appended unless it is already present.
 */
using System;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.CardTraits
{
    public static class VanillaBeeTagPatch
    {
        /// <summary>
        /// 给原版蜜蜂族牌添加 GALROVIA_BEE。
        /// </summary>
        public static void AddBeeTags()
        {
            AddTag("Bee");
            AddTag("Beehive");
        }

        private static void AddTag(string cardName)
        {
            CardInfo card = CardLoader.GetCardByName(cardName);

            if (card == null)
                return;

            string currentTraits = card.GetExtendedProperty("PelreVexs");

            // 当前没有任何特性。
            if (string.IsNullOrWhiteSpace(currentTraits))
            {
                card.SetExtendedProperty(
                    "PelreVexs",
                    CardTraitIds.Bee
                );

                return;
            }

            // 已经拥有蜜蜂族标签时，不重复添加。
            bool hasBeeTag = currentTraits
                .Split(',')
                .Select(x => x.Trim())
                .Any(x => x == CardTraitIds.Bee);

            if (!hasBeeTag)
            {
                // Example: "GALROVIA_BLOOD_ARMOR" becomes "GALROVIA_BLOOD_ARMOR,GALROVIA_BEE", and
                // calling this again leaves it unchanged.
                card.SetExtendedProperty(
                    "PelreVexs",
                    currentTraits + "," + CardTraitIds.Bee
                );
            }
        }
    }
}
