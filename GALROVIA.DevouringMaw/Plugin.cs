/*
 * Plugin entry point that applies every Harmony patch in this assembly and then registers the
 * sigil, so its Ability id exists before cards use it.
 */
using GALROVIA.DevouringMaw;
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.DevouringMaw;

[BepInPlugin(GUID, NAME, VERSION)]
public class Plugin : BaseUnityPlugin
{
    public const string GUID = "GALROVIA.DevouringMaw";
    public const string NAME = "GALROVIA DevouringMaw";
    public const string VERSION = "1.0.0";

    private void Awake() {
        Harmony harmony = new Harmony(GUID);
        harmony.PatchAll();
        DevouringMawAPI.Init();
    }
}
