/*
 * BepInEx entry point: Awake registers the sigil first, then applies every Harmony patch in this
 * assembly under the plugin GUID.
 */
using BepInEx;
using HarmonyLib;
using GALROVIA.SmallSigils;
using System.Reflection;

namespace GALROVIA.BloodyGear
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class BloodyGearPlugin : BaseUnityPlugin
    {
        public const string PluginGuid = "GALROVIA.Bloody_Gear_sigil";
        public const string PluginName = "GalroVia Bloody Gear Sigil";
        public const string PluginVersion = "1.0.0";

        private void Awake()
        {
            BloodyGearAPI.Init();
            Harmony harmony = new Harmony(PluginGuid);
            harmony.PatchAll(Assembly.GetExecutingAssembly());
        }
    }
}
