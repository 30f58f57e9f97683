/*
 * Checks text that the game shows in English and in Chinese. Texts gathers a card name, a broken
 * card's name, a sigil name and description, a dialogue line, a challenge title and two translated
 * phrases. It reads them under the current language, so setting Localization.CurrentLanguage
 * between calls compares both renderings. Dispose sets English back after every test.
 */
using System;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Ascension;
using Xunit;

namespace Tests
{
    public class TranslationTests : GameTest, IDisposable
    {
        public TranslationTests(LoadedGame game) : base(game) { }

        /// <summary>
        /// Resets the language after each test, so later tests read English text.
        /// </summary>
        public void Dispose() => Localization.CurrentLanguage = Language.English;

        /// <summary>
        /// Single throws unless exactly one registered challenge has the title.
        /// </summary>
        private static AscensionChallengeInfo Challenge(string title) => ChallengeManager.NewChallenges.Single(c => c.Challenge.title == title).Challenge;

        private static AscensionChallengeDisplayer Displayed(string title)
        {
            Singleton<AscensionChallengeScreen>.Instance.ShowChallenge(Challenge(title));
            // The screen's displayer holds the shown challenge, and its text follows the current
            // language.
            return Singleton<AscensionChallengeScreen>.Instance.displayer;
        }

        private const string Untouchable = "When [creature] is on the board, it cannot be hit, and it cannot hit enemies.";

        private const string Gluttony = "When [creature] kills another creature, a random opposing creature gains 5 Gluttony.";

        /// <summary>Card, broken card, sigil, sigil text, dialogue line and challenge, as the game shows them.</summary>
        private static string[] Texts()
        {
            // Offers for GALROVIA_BROKEN_PELT and a Wolf must give exactly one broken card.
            CardInfo broken = Offers("GALROVIA_BROKEN_PELT", Info("Wolf")).Single();
            // Shows the line so that Shown.Last returns it in the current language.
            Run(Singleton<TextDisplayer>.Instance.ShowUntilInput("You pick!"));
            return new[]
            {
                CardLoader.GetCardByName("GALROVIA_BROKEN_PELT").DisplayedNameLocalized,
                broken.DisplayedNameLocalized,
                AbilitiesUtil.GetInfo(Sigil("Bloody Gear")).LocalizedRulebookName,
                AbilitiesUtil.GetInfo(Sigil("Random")).LocalizedRulebookDescription,
                Shown.Last(),
                Displayed("No Growth").TitleText,
                Localization.Translate(Untouchable),
                Localization.Translate(Gluttony)
            };
        }

        [Fact]
        public void InSimplifiedChineseTheRegisteredTextsShowInChineseAndInEnglishUnchanged()
        {
            Assert.Equal(new[] { "Broken Pelt", "Broken Wolf", "Bloody Gear", "When [creature] attacks, its target is random.", "You pick!", "No Growth", Untouchable, Gluttony }, Texts());

            Localization.CurrentLanguage = Language.ChineseSimplified;

            // The broken card's name joins a translated prefix to the untranslated Wolf name.
            Assert.Equal(new[] { "残破皮毛", "残破Wolf", "猩红齿", "[creature]的攻击目标是随机的", "你来选择！", "禁止成长",
                "当[creature]在场时，它不会受到敌方造物的攻击，同样它也不会对敌方造物造成伤害", "当[creature]击杀一个造物时，一个随机敌方造物获得1点暴食，共5次" }, Texts());
        }

        [Fact]
        public void TheIncompatibilityNoteIsRewrittenForBothChineseLanguagesOnly()
        {
            // The incompatibility note names the No Survivors challenge.
            Assert.Equal("Incompatible with: No Survivors", ((ChallengeDisplayerPlus)Displayed("Fire of Famine")).IncompatibilityText);

            Localization.CurrentLanguage = (Language)10;
            Assert.Equal("与以下挑战互斥：无人之地", ((ChallengeDisplayerPlus)Displayed("Fire of Famine")).IncompatibilityText);

            Localization.CurrentLanguage = (Language)11;
            // Here only the prefix is rewritten, while the challenge name stays in English.
            Assert.Equal("與以下挑戰互斥：No Survivors", ((ChallengeDisplayerPlus)Displayed("Fire of Famine")).IncompatibilityText);
        }
    }
}
