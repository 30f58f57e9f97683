/*
 * Before MapGenerator picks a special node, removes every BuildTotemNodeData entry from the
 * candidates when No Woodcarver is active in an ascension run. The list is edited in place, so the
 * original method only sees the shortened list.
 */
using DiskCardGame;
using HarmonyLib;
using System.Collections.Generic;

namespace PritaTor
{
    [HarmonyPatch(typeof(MapGenerator), "ChooseSpecialNodeFromPossibilities")]
    public static class NoWoodcarverPatch
    {
        [HarmonyPrefix]
        public static void Prefix(List<NodeData> possibilities)
        {
            if (possibilities == null || ChallengeRegistry.NoWoodcarverChallenge == null)
            {
                return;
            }

            if (!SaveFile.IsAscension || !AscensionSaveData.Data.ChallengeIsActive(ChallengeRegistry.NoWoodcarverChallenge.challengeType))
            {
                return;
            }

            possibilities.RemoveAll((NodeData node) => node is BuildTotemNodeData);
        }
    }
}
