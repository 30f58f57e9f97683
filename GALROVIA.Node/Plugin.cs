/*
 * Plugin entry point: on Awake it registers the Fungal Stitch node and then applies every Harmony
 * patch in the assembly.
 */
using BepInEx;
using HarmonyLib;
using GALROVIA.Node;
using UnityEngine;
using InscryptionAPI.Nodes;
using DiskCardGame;

namespace GALROVIA.Node
{
    [BepInPlugin("GALROVIA.Node", "GALROVIA Node", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        void Awake()
        {
            UnityEngine.Debug.Log("[GALROVIA Node] Initializing...");

            // Registration comes first, so the node handle is already set before any patched map
            // generation runs.
            FungalStitchNode.Register();

            var harmony = new Harmony("galrovia.test");
            harmony.PatchAll();

            UnityEngine.Debug.Log("[GALROVIA Node] All nodes registered.");
        }
    }
}
