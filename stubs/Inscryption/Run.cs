// Stand-in for the card game's save and run state: the deck, currency, the Ascension save with
// its starter decks and active challenges, the menu step that starts a run and the run's intro.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public class DeckInfo
    {
        private readonly List<CardInfo> cards = new List<CardInfo>();

        public List<CardInfo> Cards => cards;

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
        public EyeballState eyeState;

        public int MaxConsumables => 3;

        public static RunState Run => SaveManager.SaveFile.IsAscensionRun ? AscensionSaveData.Data.currentRun : SaveManager.SaveFile.currentRun;

        /// <summary>The region whose map the run is on.</summary>
        public static RegionData CurrentMapRegion { get; set; }
    }

    public enum EyeballState { Normal, Exposed, Staring }

    public class SaveFile
    {
        public RunState currentRun = new RunState();
        internal int randomSeed;
        internal bool IsAscensionRun { get; set; }

        public int GetCurrentRandomSeed() => randomSeed;

        public static bool IsAscension => SaveManager.SaveFile.IsAscensionRun;

        public DeckInfo CurrentDeck => RunState.Run.playerDeck;
    }

    public static class SaveManager
    {
        public static SaveFile SaveFile { get; set; } = new SaveFile();

        /// <summary>Where the game keeps its save on disk.</summary>
        public static string SaveFilePath { get; set; } = Path.Combine(AppContext.BaseDirectory, "SaveFile.sav");

        /// <summary>The stand-in keeps the save itself in memory (SaveFile), so there is nothing to write.</summary>
        public static void SaveToFile(bool saveActiveScene = true) { }
    }

    /// <summary>Story events the player has seen across runs.</summary>
    public static class StoryEventsData
    {
        public static readonly HashSet<StoryEvent> Completed = new HashSet<StoryEvent>();

        public static bool EventCompleted(StoryEvent storyEvent) => Completed.Contains(storyEvent);
    }

    public enum StoryEvent { TutorialRunCompleted, SpecialDaggerObtained, BeatEasy, GooBottleObtained }

    /// <summary>The game mechanics the player has learned.</summary>
    public static class ProgressionData
    {
        private static readonly HashSet<MechanicsConcept> learned = new HashSet<MechanicsConcept>();

        public static bool LearnedMechanic(MechanicsConcept mechanic) => learned.Contains(mechanic);

        public static void SetMechanicLearned(MechanicsConcept mechanic) => learned.Add(mechanic);
    }

    public enum MechanicsConcept { UseConsumable, GainConsumable }

    public class StarterDeckInfo : ScriptableObject
    {
        public string title;
        public Sprite iconSprite;
        public List<CardInfo> cards = new List<CardInfo>();
    }

    public static class StarterDecksUtil
    {
        public static List<StarterDeckInfo> AllData { get; } = new List<StarterDeckInfo>();

        public static StarterDeckInfo GetInfo(string name) => AllData.FirstOrDefault(d => d.name == name);
    }

    public class AscensionSaveData
    {
        public static AscensionSaveData Data { get; set; } = new AscensionSaveData();

        /// <summary>The pelts every Ascension run starts with, after the starter deck.</summary>
        private static readonly string[] StartingPelts = { "PeltHare", "PeltHare" };

        public RunState currentRun;

        /// <summary>The challenges chosen for the run; a stackable challenge is in the list once per copy.</summary>
        public List<AscensionChallenge> activeChallenges = new List<AscensionChallenge>();

        public bool ChallengeIsActive(AscensionChallenge challenge) => activeChallenges.Contains(challenge);

        public int GetNumChallengesOfTypeActive(AscensionChallenge challenge) => activeChallenges.Count(c => c == challenge);

        /// <summary>Starts an Ascension run whose deck is built from the starter deck and the starting pelts.</summary>
        public void NewRun(List<CardInfo> starterDeck)
        {
            currentRun = new RunState();
            SaveManager.SaveFile.randomSeed = UnityEngine.Random.Range(0, int.MaxValue);
            foreach (CardInfo card in starterDeck) currentRun.playerDeck.AddCard((CardInfo)card.Clone());
            foreach (string pelt in StartingPelts) currentRun.playerDeck.AddCard(CardLoader.Clone(CardLoader.GetCardByName(pelt)));
            SaveManager.SaveFile.IsAscensionRun = true;
        }
    }

    public static class AscensionMenuScreens
    {
        /// <summary>On the Ascension screens (the save is in Ascension mode) the player picks a starter deck and
        /// starts the run; its intro follows.</summary>
        public static void StartRunWithDeck(string starterDeckName)
        {
            SaveManager.SaveFile.IsAscensionRun = true;
            AscensionSaveData.Data.NewRun(new List<CardInfo>(StarterDecksUtil.GetInfo(starterDeckName).cards));
            RunIntroSequencer intro = Singleton<RunIntroSequencer>.Instance;
            intro.StartCoroutine(intro.RunIntroSequence());
        }
    }

    /// <summary>The start of a run: the player is shown the deck, then it is put away.</summary>
    public class RunIntroSequencer : Singleton<RunIntroSequencer>
    {
        public IEnumerator RunIntroSequence()
        {
            DeckReviewSequencer review = Singleton<DeckReviewSequencer>.Instance;
            review.SetDeckReviewShown(true, transform, Vector3.zero);
            yield return new WaitForSeconds(1f);
            review.SetDeckReviewShown(false, transform, Vector3.zero);
        }
    }

    /// <summary>The deck laid out on the table for the player to look over.</summary>
    public class DeckReviewSequencer : Singleton<DeckReviewSequencer>
    {
        public void SetDeckReviewShown(bool shown, Transform cameraParent, Vector3 basePosition, bool immediate = false, bool playSound = true) { }
    }

    /// <summary>The game's start-up: loads its data (cards, sigils, starter decks).</summary>
    public static class LoadingScreenManager
    {
        public static void LoadGameData()
        {
            _ = CardLoader.AllData;
            _ = AbilitiesUtil.AllAbilities;
        }
    }
}
