/*
 * Entry point for the mod: Awake stores the logger and calls ChallengeRegistry.Register. It then
 * applies the hand-targeted patches, the attribute-driven patches through PatchAll and the slot
 * registrations, with MoneyShortagePatch last.
 */
using BepInEx;
using HarmonyLib;
using System.Reflection;
using UnityEngine;

namespace PritaTor
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    [BepInDependency("galrovia.ringfort", BepInDependency.DependencyFlags.HardDependency)]

    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "GALROVIA.Challenge";
        public const string PluginName = "PritaTor";
        public const string PluginVersion = "1.0.0";

        internal static BepInEx.Logging.ManualLogSource Log;

        private void Awake()
        {
            // Assigned first because the patch classes log through Plugin.Log.
            Log = Logger;

            ChallengeRegistry.Register();

            Harmony harmony = new Harmony(PluginGuid);

            NeverHungryPatch.Apply(harmony);
            
            BrokenBagPatch.Apply(harmony);
            harmony.PatchAll();
            WaterForestSlot.Add_WaterForestSlot();
            StartledSlot.Add_StartledSlot();
            HallucinationSlot.Add_HallucinationSlot();
            CampfireChallengesPatch.Apply(harmony);

            MoneyShortagePatch.Apply(harmony);
        }

        public static Texture2D LoadTexture(string name)
        {
            // Resources are looked up as PritaTor.Resources. followed by the name; a missing one
            // logs an error and returns null.
            using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "PritaTor.Resources." + name);

            if (stream == null)
            {
                Log.LogError("[GalroVia Challenge] Missing texture: " + name);
                return null;
            }

            byte[] bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);

            // The 2x2 size is a placeholder; LoadImage resizes the texture to match the decoded
            // image.
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(bytes);
            tex.name = name;

            return tex;
        }
    }
}
