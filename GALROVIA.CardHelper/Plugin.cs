/*
 * Plugin entry point: on Awake it registers the portrait replacement and applies every Harmony
 * patch in this assembly.
 */
using BepInEx;
using HarmonyLib;

namespace GALROVIA.CardHelper
{
    [BepInPlugin("GALROVIA.CardHelper", "JalnoLia", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            Harmony harmony = new Harmony("GALROVIA.CardHelper");
            OriginalCardPortraits.Init();
            harmony.PatchAll();
        }
    }
}
