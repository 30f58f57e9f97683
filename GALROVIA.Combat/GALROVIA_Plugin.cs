/*
 * BepInEx entry point: on Awake it applies every Harmony patch in the assembly, then runs the four
 * Init methods that edit base-game AbilityInfo entries, then logs that loading finished.
 */
using BepInEx;
using HarmonyLib;


using UnityEngine;

using GALROVIA.CardHelper;

namespace GALROVIA
{
    [BepInPlugin("galrovia.plugin", "GALROVIA", "1.0.0")]
    public class GALROVIA_Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            Harmony harmony = new Harmony("galrovia.plugin");
            harmony.PatchAll();

            SniperRulebook.Init();
            SentryRulebook.Init();
            EnemyDrawSigils.Init();
            SquirrelStrafeRulebook.Init();

            Logger.LogInfo("GALROVIA Loaded");
        }
    }
}
