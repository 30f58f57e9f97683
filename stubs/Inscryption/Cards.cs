// Stand-in for the card game's card data: CardInfo, CardModificationInfo, AbilityInfo and the
// enums the parts use. Only what the parts (and the other stand-ins) touch.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    /// <summary>
    /// Only some of the game's sigils are listed, so NUM_ABILITIES is far lower here than in the
    /// game.
    /// </summary>
    public enum Ability
    {
        None, Sharp, Flying, DeathShield, Submerge, SubmergeSquid, PlatedArmor, DrawCopy, DrawCopyOnDeath,
        BeesOnHit, DrawAnt, DrawRabbits, Sniper, Sentry, SquirrelStrafe, Strafe, StrafePush, Evolve, DoubleStrike,
        TailOnHit, Tripler, Reach, Deathtouch, Brittle, CorpseEater, GuardDog, WhackAMole, Tutor, QuadrupleBones,
        SplitStrike, TriStrike, Sacrificial, Loot, BuffNeighbours, BoneDigger, Morsel, IceCube, RandomAbility,
        NUM_ABILITIES
    }

    public enum Tribe { None, Reptile, Canine, Bird, Hooved, Insect, Squirrel, NUM_TRIBES }

    public enum Trait { None, Goat, Pelt, Terrain, Ant, Uncuttable, Structure, Giant, DeathcardCreationNonOption, SatisfiesRingTrial, KillsSurvivors, Gem, LikesHoney, FeedsStoat }

    public enum AbilityMetaCategory { Part1Rulebook, Part1Modular, Part3Rulebook, Part3Modular, Part3BuildACard, GrimoraRulebook, MagnificusRulebook, AscensionUnlocked, BountyHunter }

    public enum CardMetaCategory { ChoiceNode, TraderOffer, Rare, GBCPack, GBCPlayable, Part3Random, NUM_CATEGORIES }

    public enum CardTemple { Nature, Undead, Tech, Wizard, NUM_TEMPLES }

    public enum SpecialTriggeredAbility { None }

    public enum SpecialStatIcon { None, CardsInHand, Mirror, Bones, Ants, GreenGems, SacrificesThisTurn, NUM_ICONS }

    public enum GemType { Green, Orange, Blue }

    public class CardModificationInfo
    {
        public int attackAdjustment;
        public int healthAdjustment;
        public int bloodCostAdjustment;
        public int bonesCostAdjustment;
        public int energyCostAdjustment;
        public List<Ability> abilities = new List<Ability>();
        public List<Ability> negateAbilities = new List<Ability>();
        public List<SpecialTriggeredAbility> specialAbilities = new List<SpecialTriggeredAbility>();
        public string nameReplacement;
        public string singletonId;
        public bool fromCardMerge;
        public bool fromTotem;
        public bool nonCopyable;
        public SpecialStatIcon statIcon;
        public List<GemType> addGemCost;

        /// <summary>Whether the mod ends at the card's next upkeep; the stand-in's cards keep every temporary mod.</summary>
        public bool RemoveOnUpkeep { get; set; }

        public CardModificationInfo() { }

        public CardModificationInfo(Ability ability) { abilities.Add(ability); }

        public CardModificationInfo(int attackAdjustment, int healthAdjustment)
        {
            this.attackAdjustment = attackAdjustment;
            this.healthAdjustment = healthAdjustment;
        }

        public CardModificationInfo Clone()
        {
            var c = (CardModificationInfo)MemberwiseClone();
            c.abilities = new List<Ability>(abilities);
            c.negateAbilities = new List<Ability>(negateAbilities);
            c.specialAbilities = new List<SpecialTriggeredAbility>(specialAbilities);
            return c;
        }
    }

    public class EvolveParams
    {
        public CardInfo evolution;
        public int turnsToEvolve = 1;
    }

    public class CardInfo : ScriptableObject
    {
        public string displayedName;
        public int baseAttack;
        public int baseHealth;
        public int cost;
        public int bonesCost;
        public List<GemType> gemsCost = new List<GemType>();
        public List<Ability> abilities = new List<Ability>();
        public List<SpecialTriggeredAbility> specialAbilities = new List<SpecialTriggeredAbility>();
        public SpecialStatIcon specialStatIcon;
        public List<Tribe> tribes = new List<Tribe>();
        public List<Trait> traits = new List<Trait>();
        public List<CardMetaCategory> metaCategories = new List<CardMetaCategory>();
        public List<CardAppearanceBehaviour.Appearance> appearanceBehaviour = new List<CardAppearanceBehaviour.Appearance>();
        public CardTemple temple;
        public Texture portraitTex;
        public EvolveParams evolveParams;
        private List<CardModificationInfo> mods = new List<CardModificationInfo>();

        public List<CardModificationInfo> Mods { get => mods; set => mods = value; }

        public int Attack => baseAttack + mods.Sum(m => m.attackAdjustment);
        public int Health => baseHealth + mods.Sum(m => m.healthAdjustment);
        public int BloodCost => Math.Max(0, cost + mods.Sum(m => m.bloodCostAdjustment));
        public int BonesCost => Math.Max(0, bonesCost + mods.Sum(m => m.bonesCostAdjustment));
        /// <summary>
        /// The stub's CardInfo has no base energy cost, so only the mods count, whereas the game's
        /// CardInfo adds its own energyCost field to them.
        /// </summary>
        public int EnergyCost => Math.Max(0, mods.Sum(m => m.energyCostAdjustment));
        public List<GemType> GemsCost => gemsCost.Concat(mods.Where(m => m.addGemCost != null).SelectMany(m => m.addGemCost)).ToList();
        public SpecialStatIcon SpecialStatIcon => mods.LastOrDefault(m => m.statIcon != SpecialStatIcon.None)?.statIcon ?? specialStatIcon;

        /// <summary>The card's sigils: its own and its mods', less those a mod negates.</summary>
        public List<Ability> Abilities
        {
            get
            {
                var list = new List<Ability>(abilities);
                foreach (CardModificationInfo m in mods) list.AddRange(m.abilities);
                foreach (CardModificationInfo m in mods) list.RemoveAll(a => m.negateAbilities.Contains(a));
                return list;
            }
        }

        public List<SpecialTriggeredAbility> SpecialAbilities => specialAbilities;
        public string DisplayedNameEnglish => mods.LastOrDefault(m => !string.IsNullOrEmpty(m.nameReplacement))?.nameReplacement ?? displayedName;
        public string DisplayedNameLocalized => Localization.Translate(DisplayedNameEnglish);
        public bool Sacrificable => !HasTrait(Trait.Terrain) && !HasTrait(Trait.Pelt);

        public bool HasAbility(Ability ability) => Abilities.Contains(ability);
        public bool HasTrait(Trait trait) => traits.Contains(trait);
        public bool IsOfTribe(Tribe tribe) => tribes.Contains(tribe);

        public object Clone()
        {
            var c = (CardInfo)MemberwiseClone();
            c.gemsCost = new List<GemType>(gemsCost);
            c.abilities = new List<Ability>(abilities);
            c.specialAbilities = new List<SpecialTriggeredAbility>(specialAbilities);
            c.tribes = new List<Tribe>(tribes);
            c.traits = new List<Trait>(traits);
            c.metaCategories = new List<CardMetaCategory>(metaCategories);
            c.appearanceBehaviour = new List<CardAppearanceBehaviour.Appearance>(appearanceBehaviour);
            c.mods = mods.Select(m => m.Clone()).ToList();
            return c;
        }

        public override string ToString() => name;
    }

    public class AbilityInfo : ScriptableObject
    {
        public Ability ability;
        public string rulebookName;
        [SerializeField]
        private string rulebookDescription;
        public int powerLevel;
        public bool opponentUsable;
        public bool canStack;
        public bool passive;
        public bool activated;
        public List<AbilityMetaCategory> metaCategories = new List<AbilityMetaCategory>();
        public Sprite pixelIcon;

        public string LocalizedRulebookName => Localization.Translate(rulebookName);

        /// <summary>The rulebook text as the game shows it.</summary>
        public string LocalizedRulebookDescription => Localization.Translate(rulebookDescription);
    }
}
