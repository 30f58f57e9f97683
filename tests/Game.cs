// The tests' host: loads every plugin through the chainloader once, as the example does, and helps
// a test set up the stand-in game and run its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class LoadedGame
    {
        /// <summary>The lines the plugins and the game wrote while loading.</summary>
        public string[] LoadLog { get; }

        public LoadedGame()
        {
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                Paths.PluginPath = AppContext.BaseDirectory;
                Chainloader.Start();
                LoadingScreenManager.LoadGameData();
                Frames.RunUntilIdle();
            }
            finally
            {
                Console.SetOut(console);
            }
            LoadLog = log.ToString().Split(Environment.NewLine);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<LoadedGame> { }

    [Collection("Game")]
    public abstract class GameTest
    {
        protected GameTest(LoadedGame game)
        {
            GameScene.NewSave();
            GameScene.NewBattle();
            UnityEngine.Random.InitState(1);
            Frames.Errors.Clear();
        }

        protected static BoardManager Board => Singleton<BoardManager>.Instance;

        protected static CombatPhaseManager Combat => Singleton<CombatPhaseManager>.Instance;

        protected static Opponent Opponent => Singleton<TurnManager>.Instance.Opponent;

        protected static TurnManager Turns => Singleton<TurnManager>.Instance;

        protected static LifeManager Life => Singleton<LifeManager>.Instance;

        protected static List<PlayableCard> Hand => Singleton<PlayerHand>.Instance.CardsInHand;

        /// <summary>The run's deck.</summary>
        protected static List<CardInfo> Deck => RunState.Run.playerDeck.Cards;

        protected static CardSlot PlayerSlot(int i) => Board.PlayerSlotsCopy[i];

        protected static CardSlot OpponentSlot(int i) => Board.OpponentSlotsCopy[i];

        /// <summary>A copy of the named card with these base stats and extra sigils.</summary>
        protected static CardInfo Info(string name, int attack = -1, int health = -1, params Ability[] sigils)
        {
            var info = (CardInfo)CardLoader.GetCardByName(name).Clone();
            if (attack >= 0) info.baseAttack = attack;
            if (health >= 0) info.baseHealth = health;
            info.abilities.AddRange(sigils);
            return info;
        }

        /// <summary>The card with these card traits and this trait dialogue line.</summary>
        protected static CardInfo Traits(CardInfo info, string traits, string line = null)
        {
            info.SetExtendedProperty("PelreVexs", traits);
            return info.SetExtendedProperty("PelreVexDialogue", line);
        }

        /// <summary>Draws the card into the player's hand.</summary>
        protected static PlayableCard ToHand(CardInfo info)
        {
            Run(Singleton<CardSpawner>.Instance.SpawnCardToHand(info));
            return Hand.Last();
        }

        /// <summary>What the trader offers for the pelt while these are the only cards in the game.</summary>
        protected static List<CardInfo> Offers(string pelt, params CardInfo[] cards)
        {
            CardInfo peltCard = CardLoader.GetCardByName(pelt);
            List<CardInfo> all = CardLoader.AllData;
            CardLoader.AllData = cards.ToList();
            try
            {
                return Singleton<TradePeltsSequencer>.Instance.GetTradeCardInfos(peltCard);
            }
            finally
            {
                CardLoader.AllData = all;
            }
        }

        /// <summary>Plays a card into the slot, as a card resolving on the board.</summary>
        protected static PlayableCard Place(CardInfo info, CardSlot slot)
        {
            PlayableCard card = CardSpawner.SpawnPlayableCard(info);
            Run(Board.ResolveCardOnBoard(card, slot));
            return card;
        }

        /// <summary>Runs the coroutine (and every coroutine it starts) to its end.</summary>
        protected static void Run(IEnumerator routine)
        {
            Singleton<GlobalTriggerHandler>.Instance.StartCoroutine(routine);
            Assert.True(Frames.RunUntilIdle(), "the game never became idle");
            Assert.Empty(Frames.Errors);
        }

        protected static Ability Sigil(string rulebookName) => AbilitiesUtil.AllAbilities.Last(i => i.rulebookName == rulebookName).ability;

        /// <summary>The dialogue lines shown, in order.</summary>
        protected static List<string> Shown => Singleton<TextDisplayer>.Instance.Shown;

        protected static List<AscensionChallenge> Activations => ChallengeActivationUI.Instance.Shown;

        protected static void Activate(AscensionChallengeInfo challenge, int copies = 1)
            => AscensionSaveData.Data.activeChallenges.AddRange(Enumerable.Repeat(challenge.challengeType, copies));

        /// <summary>Starts an Ascension run from the menu with this starter deck and runs its intro; the run's deck by name.</summary>
        protected static List<string> StartRun(params CardInfo[] starterDeck)
        {
            StarterDeckInfo deck = ScriptableObject.CreateInstance<StarterDeckInfo>();
            deck.name = "TestStarterDeck";
            deck.cards = starterDeck.ToList();
            StarterDecksUtil.AllData.RemoveAll(d => d.name == deck.name);
            StarterDecksUtil.AllData.Add(deck);
            AscensionMenuScreens.StartRunWithDeck(deck.name);
            Assert.True(Frames.RunUntilIdle());
            Assert.Empty(Frames.Errors);
            return AscensionSaveData.Data.currentRun.playerDeck.Cards.Select(c => c.name).ToList();
        }
    }
}
