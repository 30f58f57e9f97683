// Stand-in for the card game's save and run state: the deck, currency, the Ascension save with
// its starter decks and active challenges, and the menu step that starts a run.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public class DeckInfo
    {
        private readonly List<CardInfo> cards = new List<CardInfo>();

        public List<CardInfo> Cards => cards;
        public List<CardInfo> CardInfos => cards;

        public void AddCard(CardInfo card) => cards.Add(card);

        public void RemoveCard(CardInfo card) => cards.Remove(card);

        /// <summary>Adds a mod to this deck's copy of the card.</summary>
        public void ModifyCard(CardInfo card, CardModificationInfo mod) => card.Mods.Add(mod);
    }

    public class RunState
    {
        public DeckInfo playerDeck = new DeckInfo();
        public int currency;
        public int regionTier;
        public int DifficultyModifier { get; set; }
        public List<string> consumables = new List<string>();
        public bool survivorsDead;

        public static RunState Run => SaveManager.SaveFile.IsAscensionRun ? AscensionSaveData.Data.currentRun : SaveManager.SaveFile.currentRun;
    }

    public class SaveFile
    {
        public RunState currentRun = new RunState();
        internal bool IsAscensionRun { get; set; }

        private int randomSeed;

        public int GetCurrentRandomSeed() => randomSeed;

        public static bool IsAscension => SaveManager.SaveFile.IsAscensionRun;

        public DeckInfo CurrentDeck => RunState.Run.playerDeck;
    }

    public static class SaveManager
    {
        public static SaveFile SaveFile { get; set; } = new SaveFile();
    }

    public class StarterDeckInfo : ScriptableObject
    {
        public string title;
        public Sprite iconSprite;
        public List<CardInfo> cards = new List<CardInfo>();
    }

    public static class StarterDecksUtil
    {
        private static List<StarterDeckInfo> allData;

        public static List<StarterDeckInfo> AllData
        {
            get => allData ??= new List<StarterDeckInfo>();
            set => allData = value;
        }

        public static StarterDeckInfo GetInfo(string name) => AllData.FirstOrDefault(d => d.name == name);
    }

    public class AscensionSaveData
    {
        public static AscensionSaveData Data { get; set; } = new AscensionSaveData();

        public string currentStarterDeck;
        public RunState currentRun;

        /// <summary>Starts an Ascension run whose deck is built from the starter deck.</summary>
        public void NewRun(List<CardInfo> starterDeck)
        {
            currentRun = new RunState();
            foreach (CardInfo card in starterDeck) currentRun.playerDeck.AddCard((CardInfo)card.Clone());
            SaveManager.SaveFile.IsAscensionRun = true;
        }
    }

    public static class AscensionMenuScreens
    {
        /// <summary>The player picks a starter deck on the deck screen and starts the run.</summary>
        public static void StartRunWithDeck(string starterDeckName)
        {
            AscensionSaveData.Data.currentStarterDeck = starterDeckName;
            AscensionSaveData.Data.NewRun(StarterDecksUtil.GetInfo(starterDeckName).cards);
        }
    }

    /// <summary>The game's start-up: loads its data (cards, sigils, starter decks).</summary>
    public static class LoadingScreenManager
    {
        public static bool Loaded { get; private set; }

        public static void LoadGameData()
        {
            _ = CardLoader.AllData;
            _ = AbilitiesUtil.AllAbilities;
            _ = StarterDecksUtil.AllData;
            Loaded = true;
        }
    }
}
