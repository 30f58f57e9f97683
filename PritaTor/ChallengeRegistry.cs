/*
 * Registers this mod's Ascension challenges with the InscryptionAPI ChallengeManager and exposes
 * each challenge's enum value for the patches. Register fills one static info field per challenge,
 * then calls ChallengeIncompatibilities.RegisterAll. Patches never read the fields for the enum
 * directly; they go through the matching ChallengeType property, which falls back to None while a
 * field is still null. So Register has to run before any patch asks whether a challenge is active.
 * The name and description constants are passed straight into registration as each challenge's
 * title and description.
 */
using DiskCardGame;
using InscryptionAPI.Ascension;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace PritaTor
{
    public static class ChallengeRegistry
    {
        /// <summary>
        /// Null until Register assigns it; every info field below follows the same pattern and is
        /// read through its ChallengeType property or checked for null directly, as the Double
        /// Trial totem patch does.
        /// </summary>
        public static AscensionChallengeInfo NoGrowthChallenge;
        public const string NoGrowthName = "No Growth";
        /// <summary>
        /// Editing a name or description constant changes only the text passed at registration;
        /// nothing else here compares against these strings.
        /// </summary>
        public const string NoGrowthDescription = "Fledgling sigils no longer evolve. They only grant +1 Power and +1 Health.";

        public static AscensionChallengeInfo NoWoodcarverChallenge;
        public const string NoWoodcarverName = "No Woodcarver";
        public const string NoWoodcarverDescription = "You will no longer encounter Woodcarver choice nodes.";

        public static AscensionChallengeInfo DizzyStartersChallenge;
        public const string DizzyStartersName = "Dizzy Starters";
        public const string DizzyStartersDescription = "All creatures in your starting deck gain the Random sigil.";

        public static AscensionChallengeInfo DoubleTrialChallenge;
        public const string DoubleTrialName = "Double Trial";
        public const string DoubleTrialDescription = "All Totem battles in this run have bases with the Double Strike sigil.";

        public static AscensionChallengeInfo BrokenStartChallenge;
        public const string BrokenStartName = "Broken Start";
        public const string BrokenStartDescription = "One of your starting pelts is replaced with a Broken Pelt.";

        public static AscensionChallengeInfo BadThingsChallenge;
        public const string BadThingsName = "Bad Things";
        public const string BadThingsDescription = "One of your starting creatures is replaced with a Broken Pelt.";

        public static AscensionChallengeInfo ElephantModeChallenge;
        public const string ElephantModeName = "Elephant Bosses";
        public const string ElephantModeDescription = "On the second turn, the Boss will fill the board with Elephants.";

        public static AscensionChallengeInfo BrokenBagChallenge;
        public const string BrokenBagName = "Broken Bag";
        public const string BrokenBagDescription = "You will not encounter the Hourglass, Skinning Knife, Scissors, or CuckooClock.";

        public static AscensionChallengeInfo NeverStarvationChallenge;
        public const string NeverStarvationName = "Never Starvation";
        public const string NeverStarvationDescription = "You will never encounter starvation, even when there are no cards left to draw.";

        public static AscensionChallengeInfo WaterForestChallenge;
        public const string WaterForestName = "Water Forest";
        public const string WaterForestDescription = "Turn one of your spaces into a Submerge Slot.";

        public static AscensionChallengeInfo HallucinationSlotChallenge;
        public const string HallucinationSlotName = "Hallucination Forest";
        public const string HallucinationSlotDescription = "Turn one of your spaces into a Hallucination Slot.";

        public static AscensionChallengeInfo StartledSlotChallenge;
        public const string StartledSlotName = "Startled Forest";
        public const string StartledSlotDescription = "Turn one of your spaces into a Startled Slot.";

        public static AscensionChallengeInfo OverkillPunishmentChallenge;
        public const string OverkillPunishmentName = "Overkill Punishment";
        public const string OverkillPunishmentDescription = "Leshy's overkill damage also affects your hand.";

        public static AscensionChallengeInfo FireOfFamineChallenge;
        public const string FireOfFamineName = "Fire of Famine";
        public const string FireOfFamineDescription = "Campfire nodes may now devour cards even on the first visit to the fire.";

        public static AscensionChallengeInfo NoSurvivorsChallenge;
        public const string NoSurvivorsName = "No Survivors";
        public const string NoSurvivorsDescription = "Campfire nodes now have no survivors.";

        public static AscensionChallengeInfo MoneyShortageChallenge;
        public const string MoneyShortageName = "Money Shortage";
        public const string MoneyShortageDescription = "You cannot obtain Gold Teeth through normal means.";

        /// <summary>
        /// Until Register has assigned the field, this yields AscensionChallenge.None instead of
        /// throwing on the null reference. Every ChallengeType property below uses the same
        /// fallback, so a check made too early is asked about None rather than failing.
        /// </summary>
        public static AscensionChallenge NoGrowthChallengeType =>
            NoGrowthChallenge != null ? NoGrowthChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge NoWoodcarverChallengeType =>
            NoWoodcarverChallenge != null ? NoWoodcarverChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge DizzyStartersChallengeType =>
            DizzyStartersChallenge != null ? DizzyStartersChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge DoubleTrialChallengeType =>
            DoubleTrialChallenge != null ? DoubleTrialChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge BrokenStartChallengeType =>
            BrokenStartChallenge != null ? BrokenStartChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge BadThingsChallengeType =>
            BadThingsChallenge != null ? BadThingsChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge ElephantModeChallengeType =>
            ElephantModeChallenge != null ? ElephantModeChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge BrokenBagChallengeType =>
            BrokenBagChallenge != null ? BrokenBagChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge NeverStarvationChallengeType =>
            NeverStarvationChallenge != null ? NeverStarvationChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge WaterForestChallengeType =>
            WaterForestChallenge != null ? WaterForestChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge HallucinationSlotChallengeType =>
            HallucinationSlotChallenge != null ? HallucinationSlotChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge StartledSlotChallengeType =>
            StartledSlotChallenge != null ? StartledSlotChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge OverkillPunishmentChallengeType =>
            OverkillPunishmentChallenge != null ? OverkillPunishmentChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge FireOfFamineChallengeType =>
            FireOfFamineChallenge != null ? FireOfFamineChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge NoSurvivorsChallengeType =>
            NoSurvivorsChallenge != null ? NoSurvivorsChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge MoneyShortageChallengeType =>
            MoneyShortageChallenge != null ? MoneyShortageChallenge.challengeType : AscensionChallenge.None;

        /// <summary>
        /// Call once, before any patched game code checks a challenge; each ChallengeType property
        /// returns None until its field is set here.
        /// </summary>
        public static void Register()
        {
            // The final number argument is the points value.
            NoGrowthChallenge = ChallengeManager.Add(
                "GALROVIA.Challenge",
                NoGrowthName,
                NoGrowthDescription,
                10,
                TextureHelper.GetImageAsTexture(
                    "NoGrowth.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "NoGrowth_Activated.png",
                    FilterMode.Point)
            );

            // Every registration passes the same plugin id and loads two icons by file name, the
            // plain one and the activated one. FilterMode.Point samples the texture without
            // smoothing, so the pixel art stays sharp when scaled.
            NoWoodcarverChallenge = ChallengeManager.Add(
                "GALROVIA.Challenge",
                NoWoodcarverName,
                NoWoodcarverDescription,
                10,
                TextureHelper.GetImageAsTexture(
                    "NoWoodcarver.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "NoWoodcarver_Activated.png",
                    FilterMode.Point)
            );

            // Dizzy Starters is worth 5 points, half of No Growth and No Woodcarver. Double Trial
            // is the last challenge registered with Add; from Broken Start on, the calls use
            // AddSpecific.
            DizzyStartersChallenge = ChallengeManager.Add(
                "GALROVIA.Challenge",
                DizzyStartersName,
                DizzyStartersDescription,
                5, 
                TextureHelper.GetImageAsTexture(
                    "DizzyStarters.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "DizzyStarters_Activated.png",
                    FilterMode.Point)
            );

            // Double Trial and Elephant Bosses share the largest points value in this list, 50.
            DoubleTrialChallenge = ChallengeManager.Add(
                "GALROVIA.Challenge",
                DoubleTrialName,
                DoubleTrialDescription,
                50,
                TextureHelper.GetImageAsTexture(
                    "DoubleTrial.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "DoubleTrial_Activated.png",
                    FilterMode.Point)
            );

            // The optional trailing parameters of AddSpecific are given here. The points value is
            // still the fourth argument, 15. The nulls, the 0 and the closing 2 fill the later
            // parameters by position, so their order must match the signature of AddSpecific.
            BrokenStartChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                BrokenStartName,
                BrokenStartDescription,
                15,
                TextureHelper.GetImageAsTexture(
                    "BrokenStart.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "BrokenStart_Activated.png",
                    FilterMode.Point),
                null,
                0,
                null,
                null,
                null,
                2
            );

            // Same argument shape as Broken Start; only the points value, 10, and the final
            // integer, 3, differ.
            BadThingsChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                BadThingsName,
                BadThingsDescription,
                10,
                TextureHelper.GetImageAsTexture(
                    "BadThings.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "BadThings_Activated.png",
                    FilterMode.Point),
                null,
                0,
                null,
                null,
                null,
                3
            );

            // From here on, AddSpecific gets only the six leading arguments, so every later
            // parameter keeps its default.
            ElephantModeChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                ElephantModeName,
                ElephantModeDescription,
                50,
                TextureHelper.GetImageAsTexture(
                    "ElephantMode.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "ElephantMode_Activated.png",
                    FilterMode.Point)
            );

            // Worth 35 points, the same as Overkill Punishment.
            BrokenBagChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                BrokenBagName,
                BrokenBagDescription,
                35,
                TextureHelper.GetImageAsTexture(
                    "BrokenBag.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "BrokenBag_Activated.png",
                    FilterMode.Point)
            );

            // The negative points value, -15, makes choosing this challenge lower the run's
            // challenge points total instead of raising it; No Survivors does the same with -30.
            NeverStarvationChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                NeverStarvationName,
                NeverStarvationDescription,
                -15,
                TextureHelper.GetImageAsTexture(
                    "NeverStarvation.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "NeverStarvation_Activated.png",
                    FilterMode.Point)
            );

            // Water Forest, Hallucination Forest and Startled Forest form a set of three slot
            // challenges, each worth 15 points. Their icon files follow the same two-file naming
            // pattern as the rest.
            WaterForestChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                WaterForestName,
                WaterForestDescription,
                15,
                TextureHelper.GetImageAsTexture(
                    "WaterForest.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "WaterForest_Activated.png",
                    FilterMode.Point)
            );

            // Its icon files are named after the HallucinationSlot field, not the "Hallucination
            // Forest" display name.
            HallucinationSlotChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                HallucinationSlotName,
                HallucinationSlotDescription,
                15,
                TextureHelper.GetImageAsTexture(
                    "HallucinationSlot.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "HallucinationSlot_Activated.png",
                    FilterMode.Point)
            );

            // Its icon files likewise use "StartledSlot", not the "Startled Forest" display name.
            StartledSlotChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                StartledSlotName,
                StartledSlotDescription,
                15,
                TextureHelper.GetImageAsTexture(
                    "StartledSlot.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "StartledSlot_Activated.png",
                    FilterMode.Point)
            );

            // Worth 35 points, the same value as Broken Bag.
            OverkillPunishmentChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                OverkillPunishmentName,
                OverkillPunishmentDescription,
                35,
                TextureHelper.GetImageAsTexture(
                    "OverkillPunishment.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "OverkillPunishment_Activated.png",
                    FilterMode.Point)
            );

            // Worth 20 points, the only challenge here at that value.
            FireOfFamineChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                FireOfFamineName,
                FireOfFamineDescription,
                20,
                TextureHelper.GetImageAsTexture(
                    "FireOfFamine.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "FireOfFamine_Activated.png",
                    FilterMode.Point)
            );

            // This is the most negative value in the list: -30 points, twice the reduction of
            // Never Starvation.
            NoSurvivorsChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                NoSurvivorsName,
                NoSurvivorsDescription,
                -30,
                TextureHelper.GetImageAsTexture(
                    "NoSurvivors.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "NoSurvivors_Activated.png",
                    FilterMode.Point)
            );

            // Money Shortage is the last challenge registered. At 5 points, it shares the lowest
            // positive value with Dizzy Starters.
            MoneyShortageChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                MoneyShortageName,
                MoneyShortageDescription,
                5,
                TextureHelper.GetImageAsTexture(
                    "MoneyShortage.png",
                    FilterMode.Point),
                TextureHelper.GetImageAsTexture(
                    "MoneyShortage_Activated.png",
                    FilterMode.Point)
            );

            // Runs last, so every challenge field above is already assigned. If it ran earlier,
            // any rule it builds from the ChallengeType properties would see None for challenges
            // not yet registered.
            ChallengeIncompatibilities.RegisterAll();
        }
    }
}
