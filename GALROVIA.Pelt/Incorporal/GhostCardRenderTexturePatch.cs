using DiskCardGame;
using HarmonyLib;
using GALROVIA.Pelt;
using UnityEngine;

namespace GALROVIA.Incorporal
{
    /// <summary>
    /// When a card is redrawn with a new render texture,
    /// update Ghost Card's duplicated base material to use the copied texture.
    /// </summary>
    [HarmonyPatch(typeof(RenderStatsLayer), "AssignCopiedRenderTexture")]
    public static class GhostCardRenderTexturePatch
    {
        [HarmonyPostfix]
        private static void Postfix(RenderStatsLayer __instance, Texture tex, bool emission)
        {
            if (__instance == null || tex == null)
                return;

            // PlayableCard is read by reflection; if the property is renamed or absent, the
            // null-conditional yields null and the patch does nothing.
            PlayableCard card = AccessTools.Property(typeof(RenderStatsLayer), "PlayableCard")?.GetValue(__instance, null) as PlayableCard;
            if (card == null)
                return;

            // Only cards currently wearing their ghost material are synced, so cards whose
            // material was swapped away are left alone.
            if (!GhostCard.IsApplied(card))
                return;

            GhostCard.SyncRenderTexture(card, tex, emission);
        }
    }
}
