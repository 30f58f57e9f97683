/*
 * BepInEx entry point. On Awake it stores the logger in a static field, registers the
 * Proliferation ability, and then applies every Harmony patch in this assembly, logging before and
 * after.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;

namespace GALROVIA.Proliferation
{
    [BepInPlugin("GALROVIA.Proliferation", "GALROVIA Proliferation", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        public static ManualLogSource Log;
        private void Awake()
        {
            Log = Logger;
            Log.LogInfo("GALROVIA Proliferation loading...");
            ProliferationAPI.Init();
            Harmony harmony = new Harmony("GALROVIA.Proliferation");
            harmony.PatchAll();
            Log.LogInfo("GALROVIA Proliferation loaded.");
        }
    }
}
