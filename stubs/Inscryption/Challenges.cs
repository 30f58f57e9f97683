// Stand-in for the card game's Ascension challenges: the challenge values, their infos, the icon
// that pops up when an active challenge changes the game (here it only records what it showed),
// and the challenge screen's panel that shows a challenge's text.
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

    /// <summary>The challenge screen's text panel: a challenge's title, description and points as the game shows them (the title is kept).</summary>
    public class AscensionChallengeDisplayer : MonoBehaviour
    {
        public string TitleText { get; private set; }

        public virtual void DisplayChallenge(AscensionChallengeInfo challengeInfo, bool immediate = false)
            => DisplayText(Localization.Translate(challengeInfo.title), Localization.Translate(challengeInfo.description), challengeInfo.pointValue, immediate);

        protected void DisplayText(string title, string description, int points, bool immediate)
        {
            TitleText = title;
        }
    }

    public class AscensionChallengeScreen : Singleton<AscensionChallengeScreen>
    {
        public AscensionChallengeDisplayer displayer;

        /// <summary>The player points at a challenge's icon: the panel shows that challenge.</summary>
        public void ShowChallenge(AscensionChallengeInfo challengeInfo)
        {
            if (!displayer) displayer = gameObject.AddComponent<AscensionChallengeDisplayer>();
            displayer.DisplayChallenge(challengeInfo);
        }
    }
}
