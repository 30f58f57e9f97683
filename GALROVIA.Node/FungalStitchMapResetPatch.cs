/*
 * Zeroes the Fungal Stitch spawn count before each map's nodes are generated, so the cap of three
 * applies per map.
 */
using HarmonyLib;
using DiskCardGame;

namespace GALROVIA.Node
{
    [HarmonyPatch(typeof(MapGenerator), "GenerateNodes")]
    public static class FungalStitchMapResetPatch
    {
        [HarmonyPrefix]
        public static void Prefix()
        {
            FungalStitchSpawnState.SpawnedCount = 0;
        }
    }
}
