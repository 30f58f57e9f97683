/*
 * Shows the No Woodcarver activation icon each time a map is generated in an ascension run with
 * the challenge active; the postfix takes no arguments and leaves the generated map unchanged.
 */
using DiskCardGame;
using HarmonyLib;

namespace PritaTor
{
    [HarmonyPatch(typeof(MapGenerator), "GenerateMap")]
    public static class NoWoodcarverMapGeneratePatch
    {
        [HarmonyPostfix]
        public static void Postfix()
        {
            // 仅在 Ascension 存档时生效
            if (!SaveFile.IsAscension) return;

            if (ChallengeRegistry.NoWoodcarverChallenge == null || AscensionSaveData.Data == null) return;

            // 地图生成后弹出挑战图标
            if (AscensionSaveData.Data.ChallengeIsActive(ChallengeRegistry.NoWoodcarverChallenge.challengeType))
            {
                ChallengeActivationUI.TryShowActivation(ChallengeRegistry.NoWoodcarverChallenge.challengeType);
            }
        }
    }
}
