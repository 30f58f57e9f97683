// Stand-in for the card game's card library (CardLoader, ScriptableObjectLoader) and
// localisation; the vanilla cards the parts name are data of this stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The game's languages and its translation of shown texts live outside its namespace.</summary>
public enum Language { English = 0, French, Italian, German, Spanish, BrazilianPortuguese, Turkish, Russian, Japanese, Korean, ChineseSimplified = 10, ChineseTraditional = 11 }

/// <summary>
/// In this stub Translate gives back its English text unchanged whatever CurrentLanguage is,
/// whereas the game gives the text in the current language.
/// </summary>
public static class Localization
{
    public static Language CurrentLanguage { get; set; } = Language.English;

    /// <summary>The text the game shows for an English text in the current language.</summary>
    public static string Translate(string englishText) => englishText;
}

namespace DiskCardGame
{
    public static class CardLoader
    {
        private static List<CardInfo> allData;

        /// <summary>Every card definition: the vanilla ones, then those added by mods.</summary>
        public static List<CardInfo> AllData
        {
            // The stub builds the list from its own table on first read, whereas the game loads
            // its card assets.
            get => allData ??= VanillaCards.Build();
            set => allData = value;
        }

        /// <summary>The shared definition of the card with this name.</summary>
        public static CardInfo GetCardByName(string name)
        {
            CardInfo info = AllData.FirstOrDefault(c => c.name == name);
            if (info == null) Debug.LogError("Could not find card " + name);
            return info;
        }

        /// <summary>
        /// Unlike the game's method, which also checks the player's progress, this stub keeps every
        /// card of the category and temple, unlocked or not.
        /// </summary>
        public static List<CardInfo> GetUnlockedCards(CardMetaCategory category, CardTemple temple)
            => AllData.Where(c => c.metaCategories.Contains(category) && c.temple == temple).ToList();

        public static CardInfo Clone(CardInfo info) => (CardInfo)info.Clone();
    }

    /// <summary>The vanilla cards the parts name: name, display name, power, health, blood, bones, sigils, tribes, traits.</summary>
    public static class VanillaCards
    {
        private const string Table = @"
Squirrel|Squirrel|0|1|0|0||Squirrel|
Skeleton|Skeleton|1|1|0|0|Brittle||
Bee|Bee|1|1|0|0|Flying|Insect|
Beehive|Beehive|0|2|1|0|BeesOnHit|Insect|
Ant|Worker Ant|0|2|1|0||Insect|Ant
AntQueen|Ant Queen|0|3|2|0|DrawAnt|Insect|Ant
Adder|Adder|1|1|2|0|Deathtouch|Reptile|
Skink|Skink|1|2|1|0|TailOnHit|Reptile|
Alpha|Alpha|1|2|0|4|BuffNeighbours|Canine|
Wolf|Wolf|3|2|2|0||Canine|
WolfCub|Wolf Cub|1|1|1|0|Evolve|Canine|
DireWolfCub|Dire Wolf Pup|1|1|0|5|Evolve|Canine|
Bull|Black Bull|2|6|4|0|StrafePush|Hooved|
Elk|Elk|2|4|2|0|Strafe|Hooved|
ElkCub|Elk Fawn|1|1|1|0|Strafe,Evolve|Hooved|
Pronghorn|Pronghorn|1|3|2|0|Strafe,SplitStrike|Hooved|
Cat|Cat|0|1|1|0|Sacrificial||
Lammergeier|Lammergeier|0|4|3|0|Flying||
Kingfisher|Kingfisher|1|1|1|0|Flying,Submerge|Bird|
Raven|Raven|2|3|2|0|Flying|Bird|
RavenEgg|Raven Egg|0|2|1|0|Evolve|Bird|
Sparrow|Sparrow|1|2|1|0|Flying|Bird|
Mantis|Mantis|1|1|1|0|SplitStrike|Insect|
Mole|Mole|0|4|1|0|WhackAMole||
MoleMan|Mole Man|0|6|1|0|WhackAMole,Reach||
Porcupine|Porcupine|1|2|1|0|Sharp||
Rabbit|Rabbit|0|1|0|0|||
PeltHare|Rabbit Pelt|0|1|0|0|||Pelt
SquirrelBall|Squirrel Ball|0|1|0|0||Squirrel|
Starvation|Starvation|1|1|0|0|||";

        internal static List<CardInfo> Build()
        {
            var cards = new List<CardInfo>();
            foreach (string line in Table.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                string[] f = line.Split('|');
                CardInfo c = ScriptableObject.CreateInstance<CardInfo>();
                c.name = f[0];
                c.displayedName = f[1];
                c.baseAttack = int.Parse(f[2]);
                c.baseHealth = int.Parse(f[3]);
                c.cost = int.Parse(f[4]);
                c.bonesCost = int.Parse(f[5]);
                c.abilities = Parse<Ability>(f[6]);
                c.tribes = Parse<Tribe>(f[7]);
                c.traits = Parse<Trait>(f[8]);
                c.temple = CardTemple.Nature;
                c.metaCategories = c.traits.Contains(Trait.Pelt) || new[] { "Squirrel", "Skeleton", "Rabbit", "Starvation" }.Contains(c.name)
                    ? new List<CardMetaCategory>()
                    : new List<CardMetaCategory> { CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, CardMetaCategory.GBCPlayable };
                cards.Add(c);
            }
            foreach (CardInfo c in cards.Where(c => c.abilities.Contains(Ability.Evolve)))
            {
                string adult = c.name == "RavenEgg" ? "Raven" : c.name == "ElkCub" ? "Elk" : "Wolf";
                c.evolveParams = new EvolveParams { evolution = cards.First(x => x.name == adult), turnsToEvolve = 1 };
            }
            return cards;
        }

        private static List<T> Parse<T>(string list) where T : struct
            => list.Split(',').Where(s => s.Length > 0).Select(s => (T)Enum.Parse(typeof(T), s)).ToList();
    }
}
