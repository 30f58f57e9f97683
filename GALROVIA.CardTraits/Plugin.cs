/*
 * The BepInEx entry point. On Awake it applies every Harmony patch in this assembly, then appends
 * the Bee trait to the base-game Bee and Beehive cards.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA
{
    [BepInPlugin("galrovia.inscryption", "GALROVIA", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            Logger.LogInfo("GALROVIA Plugin 正在加载");

            Harmony harmony = new Harmony("galrovia.inscryption");
            harmony.PatchAll();
            CardTraits.VanillaBeeTagPatch.AddBeeTags();

            Logger.LogInfo("GALROVIA Harmony 补丁安装完成");
        }
    }
}
