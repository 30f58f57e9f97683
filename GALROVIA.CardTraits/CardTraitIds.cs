/*
 * String constants that name each trait. These exact values are what the PelreVexs property lists
 * and what trait checks compare against ordinally, so changing a value stops it matching cards
 * that were defined with the old string.
 */
using UnityEngine;
using DiskCardGame;

namespace GALROVIA.CardTraits
{
    // ==========================
    // Trait 定义
    // ==========================

    public static class CardTraitIds
    {
        // 蜜蜂族标签
        public const string Bee =
            "GALROVIA_BEE";

        public const string BeeHunter =
            "GALROVIA_BEE_HUNTER";

        public const string GreedyCard =
            "GALROVIA_GREEDY_CARD";
        
        public const string BloodDevourer =
            "GALROVIA_BLOOD_DEVOURER";

        public const string PitifulSacrifice =
            "GALROVIA_PITIFUL_SACRIFICE";
        
        public const string BloodBoleteArmor =
            "GALROVIA_BLOOD_BOLETE_ARMOR";
        
        public const string HealingArmor =
            "GALROVIA_HEALING_ARMOR";

        public const string BloodArmor =
            "GALROVIA_BLOOD_ARMOR";
    }
}
