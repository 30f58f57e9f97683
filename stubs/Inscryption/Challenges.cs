// Stand-in for the card game's Ascension challenges: the challenge values, their infos, and the icon
// that pops up when an active challenge changes the game (here it only records what it showed).
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    /// <summary>The game's own challenges that the parts name; mods add values after them.</summary>
    public enum AscensionChallenge { None, StartingDamage, CardsConsumedOnDeath }

    public class AscensionChallengeInfo : ScriptableObject
    {
        public AscensionChallenge challengeType;
        public string title;
        public string description;
        public int pointValue;
        public Sprite iconSprite;
        public Sprite activatedSprite;
    }

    public class ChallengeActivationUI : Singleton<ChallengeActivationUI>
    {
        /// <summary>The challenges whose icon was shown, in order.</summary>
        public readonly List<AscensionChallenge> Shown = new List<AscensionChallenge>();

        public static void TryShowActivation(AscensionChallenge challenge) => Instance.Shown.Add(challenge);
    }
}
