using System;
using System.Collections.Generic;
using System.Reflection;
using BepInEx;
using DiskCardGame;
using GALROVIA.Dialogue;
using GALROVIA.RedirectStrike;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA
{
    /// <summary>
    /// Registers the Random and Redirect Strike sigils and loads the saved dialogue list; PritaTor
    /// depends on it, so it loads first.
    /// </summary>
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class RingfortPlugin : BaseUnityPlugin
    {
        public const string PluginGuid = "galrovia.ringfort";
        public const string PluginName = "Ringfort";
        public const string PluginVersion = "1.0.0";

        private void Awake()
        {
            Random.RandomAPI.RandomAbility = AddSigil("Random", "When [creature] attacks, its target is random.", typeof(Random.RandomBehaviour)).Id;
            RedirectStrikeAPI.ability = AddSigil("Redirect Strike", "[creature] excess damage is dealt directly to the player.", typeof(RedirectStrikeBehaviour));
            GALROVIA_SaveManager.Load();
        }

        private static AbilityManager.FullAbility AddSigil(string rulebookName, string rulebookDescription, Type behaviour)
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = rulebookName;
            info.rulebookName = rulebookName;
            // The rulebook description is a non-public field of AbilityInfo, set through reflection.
            typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(info, rulebookDescription);
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            return AbilityManager.Add(PluginGuid, info, behaviour, null);
        }
    }
}
