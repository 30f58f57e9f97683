/*
 * Awake builds and registers the encounters through BattleAPI.Init, then applies every Harmony
 * patch in this assembly.
 */
using BepInEx;
using HarmonyLib;

namespace GALROVIA.Battle
{
    [BepInDependency("GALROVIA.Tribes")]
    [BepInPlugin("GALROVIA.Battle", "VelriLin", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        public static Plugin Instance;

        private void Awake()
        {
            Instance = this;

            BattleAPI.Init();

            var harmony = new Harmony("GALROVIA.Battle");
            harmony.PatchAll();

            Logger.LogInfo("VelriLin loaded.");
        }
    }
}
