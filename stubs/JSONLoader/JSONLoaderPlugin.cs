// Replacement of the JSON card-pack loader: reads every card data file (*.jldr2) under the plugin
// folder and registers each card with InscryptionAPI's CardManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using BepInEx;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace JSONLoader
{
    [BepInPlugin("MADH.inscryption.JSONLoader", "JSONLoader", "2.0.0")]
    public class JSONLoaderPlugin : BaseUnityPlugin
    {
        private void Awake()
        {
            foreach (string file in Directory.GetFiles(Paths.PluginPath, "*.jldr2", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                try
                {
                    // Every card gets this fixed prefix in this stub; JSONLoader takes each card's
                    // modPrefix from its file.
                    CardManager.Add("GALROVIA", Read(file));
                }
                catch (Exception e)
                {
                    Logger.LogError($"Could not load {Path.GetFileName(file)}: {e.Message}");
                }
            }
        }

        /// <summary>A card file: name, displayedName, baseAttack, baseHealth, bloodCost, bonesCost, and lists of
        /// abilities, tribes, traits, metaCategories (names of the game's values), and extensionProperties.</summary>
        internal static CardInfo Read(string file)
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
            JsonElement root = doc.RootElement;
            CardInfo info = ScriptableObject.CreateInstance<CardInfo>();
            info.name = root.GetProperty("name").GetString();
            info.displayedName = Text(root, "displayedName") ?? info.name;
            info.baseAttack = Number(root, "baseAttack");
            info.baseHealth = Number(root, "baseHealth");
            info.cost = Number(root, "bloodCost");
            info.bonesCost = Number(root, "bonesCost");
            info.abilities = Names<Ability>(root, "abilities");
            info.tribes = Names<Tribe>(root, "tribes");
            info.traits = Names<Trait>(root, "traits");
            info.metaCategories = Names<CardMetaCategory>(root, "metaCategories");
            info.temple = CardTemple.Nature;
            if (root.TryGetProperty("extensionProperties", out JsonElement ext))
                foreach (JsonProperty p in ext.EnumerateObject()) info.SetExtendedProperty(p.Name, p.Value.GetString());
            return info;
        }

        private static string Text(JsonElement root, string key) => root.TryGetProperty(key, out JsonElement v) ? v.GetString() : null;

        private static int Number(JsonElement root, string key) => root.TryGetProperty(key, out JsonElement v) ? v.GetInt32() : 0;

        private static List<T> Names<T>(JsonElement root, string key) where T : struct
            => root.TryGetProperty(key, out JsonElement v) ? v.EnumerateArray().Select(e => Enum.Parse<T>(e.GetString())).ToList() : new List<T>();
    }
}
