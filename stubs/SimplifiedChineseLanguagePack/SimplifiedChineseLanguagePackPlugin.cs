// Replacement of the Simplified Chinese language pack mod: Translate stores each English text with
// its translation, and the plugin patches the game's Localization.Translate so that, while the
// game's language is the one a text was registered for, that text comes back translated.
using System.Collections.Generic;
using BepInEx;
using DiskCardGame;
using HarmonyLib;

namespace SimplifiedChineseLanguagePack
{
    [BepInPlugin(PluginGuid, "SimplifiedChineseLanguagePack", "1.0.0")]
    public class SimplifiedChineseLanguagePackPlugin : BaseUnityPlugin
    {
        public const string PluginGuid = "SimplifiedChineseLanguagePack";

        private static readonly Dictionary<(Language, string), string> translations = new Dictionary<(Language, string), string>();

        private void Awake()
        {
            new Harmony(PluginGuid).PatchAll(typeof(SimplifiedChineseLanguagePackPlugin).Assembly);
        }

        /// <summary>Registers the translation of an English text for a language; the id is not needed to look it up.</summary>
        public static void Translate(string pluginPrefix, string id, string rawText, string translation, Language originalLanguage)
            => translations[(originalLanguage, rawText)] = translation;

        public static void Translate(string pluginPrefix, string rawText, string translation, Language originalLanguage)
            => Translate(pluginPrefix, null, rawText, translation, originalLanguage);

        [HarmonyPatch(typeof(Localization), nameof(Localization.Translate))]
        private static class LocalizationPatch
        {
            private static void Postfix(string englishText, ref string __result)
            {
                if (englishText != null && translations.TryGetValue((Localization.CurrentLanguage, englishText), out string translated))
                    __result = translated;
            }
        }
    }
}
