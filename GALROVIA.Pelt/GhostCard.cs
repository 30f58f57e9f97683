/*
 * Swaps a playable card's stats-layer material for that card's own copy of a template material
 * from an asset bundle in the plugin folder, and remembers the original so it can be put back. Two
 * dictionaries keyed by card hold the original and the copy. Apply builds and records both,
 * Refresh puts the copy back on the layer, Remove restores the original and destroys the copy, and
 * Forget destroys the copy without restoring anything. SyncRenderTexture pushes a newly assigned
 * render texture into both materials. The bundle and template are loaded lazily and shared across
 * all cards.
 */
using DiskCardGame;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.Pelt
{
    public static class GhostCard
    {
        /// <summary>
        /// Kept after the first successful load so the file is opened only once; a failed load
        /// leaves it null and the next call tries again.
        /// </summary>
        private static AssetBundle ghostBundle;
        /// <summary>
        /// Template only: each card gets its own copy through new Material, so setting textures on
        /// one card never changes another.
        /// </summary>
        private static Material ghostBaseMaterial;

        private static string BundlePath
        {
            get { return System.IO.Path.Combine(BepInEx.Paths.PluginPath, "GALROVIA_DLC", "GALROVIA_Card", "galrovia_ghost"); }
        }

        /// <summary>
        /// Material each card had on its stats layer before Apply; Remove puts it back. Entries
        /// last until Remove or Forget.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<PlayableCard, Material> originalMaterials
            = new System.Collections.Generic.Dictionary<PlayableCard, Material>();

        /// <summary>
        /// Per-card copies created by Apply; Remove and Forget are the places that destroy them.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<PlayableCard, Material> ghostMaterials
            = new System.Collections.Generic.Dictionary<PlayableCard, Material>();

        /// <summary>
        /// Returns true once the template is available. It checks the cached material first, then
        /// the bundle, and only then the disk. It reads the file only if it exists.
        /// </summary>
        private static bool LoadGhostBundle()
        {
            if (ghostBaseMaterial != null)
                return true;

            if (ghostBundle == null)
            {
                if (!System.IO.File.Exists(BundlePath))
                    return false;

                ghostBundle = AssetBundle.LoadFromFile(BundlePath);
                if (ghostBundle == null)
                    return false;
            }

            // If the bundle loads but lacks this asset, the method returns false and the next call
            // looks the asset up again in the cached bundle.
            ghostBaseMaterial = ghostBundle.LoadAsset<Material>("assets/ghostcard_material.mat");
            if (ghostBaseMaterial == null)
                return false;

            return true;
        }

        /// <summary>
        /// Keep Ghost Card duplicated material in sync when an external system (such as Incorporal)
        /// assigns a new render texture to the original material.
        /// </summary>
        public static void SyncRenderTexture(PlayableCard card, Texture tex, bool emission)
        {
            if (card == null || tex == null)
                return;

            Material ghostMat = null;
            if (!ghostMaterials.TryGetValue(card, out ghostMat))
                return;

            if (ghostMat == null)
                return;

            // The flag picks the slot: the emission map or the main texture. HasProperty skips
            // shaders that lack that slot.
            if (emission)
            {
                if (ghostMat.HasProperty("_EmissionMap"))
                    ghostMat.SetTexture("_EmissionMap", tex);
            }
            else
            {
                if (ghostMat.HasProperty("_MainTex"))
                    ghostMat.SetTexture("_MainTex", tex);
            }

            // The original gets the same texture, so a later Remove restores a material showing
            // the current render rather than an old one.
            Material originalMat = null;
            if (originalMaterials.TryGetValue(card, out originalMat))
            {
                if (originalMat != null)
                {
                    if (emission)
                    {
                        if (originalMat.HasProperty("_EmissionMap"))
                            originalMat.SetTexture("_EmissionMap", tex);
                    }
                    else
                    {
                        if (originalMat.HasProperty("_MainTex"))
                            originalMat.SetTexture("_MainTex", tex);
                    }
                }
            }
        }

        public static void Apply(PlayableCard card)
        {
            if (card == null || card.StatsLayer == null)
                return;

            Material ghostMat = null;
            // If a copy already exists, it is reassigned instead of building a new one, so
            // repeated Apply calls keep a single copy per card. An entry that compares equal to
            // null, such as a destroyed material, is dropped and rebuilt below.
            if (ghostMaterials.TryGetValue(card, out ghostMat))
            {
                if (ghostMat == null)
                {
                    ghostMaterials.Remove(card);
                }
                else
                {
                    if (card.StatsLayer.Material != ghostMat)
                        card.StatsLayer.Material = ghostMat;
                    return;
                }
            }

            if (card.StatsLayer.Material == null)
                return;

            if (!LoadGhostBundle())
                return;

            Material originalMat = card.StatsLayer.Material;
            if (originalMat == null)
                return;

            // Starts from the template's shader and settings; the card's own textures are copied
            // in next.
            Material instMat = new Material(ghostBaseMaterial);

            // A texture is carried over only when both shaders have the slot and the original has
            // a texture there; otherwise the copy keeps the template's texture.
            if (originalMat.HasProperty("_MainTex") && instMat.HasProperty("_MainTex"))
            {
                Texture tex = originalMat.GetTexture("_MainTex");
                if (tex != null)
                    instMat.SetTexture("_MainTex", tex);
            }

            if (originalMat.HasProperty("_EmissionMap") && instMat.HasProperty("_EmissionMap"))
            {
                Texture emis = originalMat.GetTexture("_EmissionMap");
                if (emis != null)
                    instMat.SetTexture("_EmissionMap", emis);
            }

            // The entries are written before the swap, so IsApplied is true as soon as the layer
            // shows the copy.
            originalMaterials[card] = originalMat;
            ghostMaterials[card] = instMat;

            card.StatsLayer.Material = instMat;
        }

        /// <summary>
        /// Puts the recorded copy back if something else has replaced the layer's material; it does
        /// nothing for cards that were never applied.
        /// </summary>
        public static void Refresh(PlayableCard card)
        {
            if (card == null)
                return;

            Material ghostMat = null;
            if (!ghostMaterials.TryGetValue(card, out ghostMat))
                return;

            if (ghostMat == null)
                return;

            if (card.StatsLayer == null)
                return;

            if (card.StatsLayer.Material != ghostMat)
                card.StatsLayer.Material = ghostMat;
        }

        /// <summary>
        /// This works even if only one entry exists: it restores whatever original was recorded and
        /// destroys whatever copy was recorded, then drops both entries.
        /// </summary>
        public static void Remove(PlayableCard card)
        {
            if (card == null)
                return;

            Material originalMat = null;
            originalMaterials.TryGetValue(card, out originalMat);

            Material ghostMat = null;
            ghostMaterials.TryGetValue(card, out ghostMat);

            if (card.StatsLayer != null && originalMat != null)
                card.StatsLayer.Material = originalMat;

            // Unity destroys the material at the end of the frame; the dictionary entry is removed
            // just below.
            if (ghostMat != null)
                Object.Destroy(ghostMat);

            originalMaterials.Remove(card);
            ghostMaterials.Remove(card);
        }

        /// <summary>
        /// This is true only while the copy is both recorded and currently on the stats layer, so
        /// after an outside reassignment it is false until Refresh or Apply runs.
        /// </summary>
        public static bool IsApplied(PlayableCard card)
        {
            if (card == null)
                return false;

            Material ghostMat = null;
            if (!ghostMaterials.TryGetValue(card, out ghostMat))
                return false;

            if (ghostMat == null)
                return false;

            if (card.StatsLayer == null)
                return false;

            return card.StatsLayer.Material == ghostMat;
        }
        /// <summary>
        /// Returns the recorded copy even when it is not on the layer at the moment; null means no
        /// entry.
        /// </summary>
        public static Material GetGhostMaterial(PlayableCard card)
        {
            if (card == null)
                return null;

            Material ghostMat = null;
            if (ghostMaterials.TryGetValue(card, out ghostMat))
                return ghostMat;

            return null;
        }

        /// <summary>
        /// Unlike Remove, this destroys the copy and drops both entries without putting the
        /// original back on the stats layer.
        /// </summary>
        public static void Forget(PlayableCard card)
        {
            if (card == null)
                return;
            Material ghostMat = null;
            if (ghostMaterials.TryGetValue(card, out ghostMat))
            {
                if (ghostMat != null)
                    UnityEngine.Object.Destroy(ghostMat);
            }

            originalMaterials.Remove(card);
            ghostMaterials.Remove(card);
        }
    }
}
