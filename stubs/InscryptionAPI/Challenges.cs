// Replacement of InscryptionAPI's challenge registry (ChallengeManager): a registered challenge gets
// a new AscensionChallenge value, how many times it can be stacked, and the challenges it excludes.
using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace InscryptionAPI.Ascension
{
    public static class ChallengeManager
    {
        public class FullChallenge
        {
            public AscensionChallengeInfo Challenge { get; internal set; }

            /// <summary>How many copies of the challenge can be active at once.</summary>
            public int MaxStacks { get; internal set; } = 1;

            /// <summary>The challenges that cannot be active together with this one.</summary>
            public List<AscensionChallenge> IncompatibleChallenges { get; } = new List<AscensionChallenge>();

            /// <summary>The challenges given join those this one excludes.</summary>
            public FullChallenge SetIncompatibleChallengeGetterStatic(params AscensionChallenge[] challenges)
            {
                IncompatibleChallenges.AddRange(challenges.Except(IncompatibleChallenges));
                return this;
            }
        }

        private static List<FullChallenge> baseGameChallenges;

        /// <summary>The game's own challenges.</summary>
        public static List<FullChallenge> BaseGameChallenges => baseGameChallenges ??= Enum.GetValues(typeof(AscensionChallenge)).Cast<AscensionChallenge>()
            .Where(c => c != AscensionChallenge.None)
            .Select(c => new FullChallenge { Challenge = NewInfo(c, c.ToString(), null, 0) }).ToList();

        public static readonly List<FullChallenge> NewChallenges = new List<FullChallenge>();

        public static AscensionChallengeInfo Add(string pluginGuid, string title, string description, int pointValue, Texture2D iconTexture, Texture2D activatedTexture = null)
            => AddSpecific(pluginGuid, title, description, pointValue, iconTexture, activatedTexture);

        /// <summary>Registers a challenge. The locked and pixel textures and the unlock level belong to screens the
        /// stand-in does not have.</summary>
        public static AscensionChallengeInfo AddSpecific(string pluginGuid, string title, string description, int pointValue, Texture2D iconTexture, Texture2D activatedTexture = null,
            Texture2D lockedTexture = null, int unlockLevel = 0, Texture2D pixelTexture = null, Texture2D pixelActivatedTexture = null, Texture2D pixelLockedTexture = null, int maxStacks = 1)
        {
            var type = (AscensionChallenge)(Enum.GetValues(typeof(AscensionChallenge)).Cast<int>().Max() + 1 + NewChallenges.Count);
            AscensionChallengeInfo info = NewInfo(type, title, description, pointValue);
            info.iconSprite = TextureHelper.ConvertTexture(iconTexture);
            info.activatedSprite = TextureHelper.ConvertTexture(activatedTexture);
            NewChallenges.Add(new FullChallenge { Challenge = info, MaxStacks = maxStacks });
            return info;
        }

        public static FullChallenge GetFullChallenge(AscensionChallengeInfo info) => GetFullChallenge(info.challengeType);

        public static FullChallenge GetFullChallenge(AscensionChallenge challenge)
            => BaseGameChallenges.Concat(NewChallenges).FirstOrDefault(c => c.Challenge.challengeType == challenge);

        private static AscensionChallengeInfo NewInfo(AscensionChallenge type, string title, string description, int pointValue)
        {
            AscensionChallengeInfo info = ScriptableObject.CreateInstance<AscensionChallengeInfo>();
            info.name = title;
            info.challengeType = type;
            info.title = title;
            info.description = description;
            info.pointValue = pointValue;
            return info;
        }
    }
}
