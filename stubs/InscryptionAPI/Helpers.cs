// Replacement of InscryptionAPI's texture helper: finds an image by file name anywhere under the
// plugin folder or among an assembly's embedded resources, and keeps the emission registered for a
// portrait.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace InscryptionAPI.Helpers
{
    public static class TextureHelper
    {
        /// <summary>The image file with this name under Paths.PluginPath as a texture, or null when there is none.</summary>
        public static Texture2D GetImageAsTexture(string pathCoreName, FilterMode filterMode = FilterMode.Point)
        {
            string path = Directory.GetFiles(Paths.PluginPath, Path.GetFileName(pathCoreName), SearchOption.AllDirectories).FirstOrDefault();
            return path == null ? null : Load(File.ReadAllBytes(path), Path.GetFileNameWithoutExtension(path));
        }

        /// <summary>The image embedded in the assembly under this file name as a texture, or null when there is none.</summary>
        public static Texture2D GetImageAsTexture(string pathCoreName, Assembly target, FilterMode filterMode = FilterMode.Point)
        {
            string resource = target.GetManifestResourceNames().FirstOrDefault(r => r.EndsWith(Path.GetFileName(pathCoreName)));
            if (resource == null) return null;
            using var bytes = new MemoryStream();
            target.GetManifestResourceStream(resource).CopyTo(bytes);
            return Load(bytes.ToArray(), Path.GetFileNameWithoutExtension(pathCoreName));
        }

        internal static Texture2D Load(byte[] bytes, string name)
        {
            var tex = new Texture2D(2, 2) { name = name };
            return tex.LoadImage(bytes) ? tex : null;
        }

        /// <summary>The emission of each portrait registered by mods.</summary>
        private static readonly Dictionary<Texture, Texture> emissions = new Dictionary<Texture, Texture>();

        /// <summary>Makes the emission glow wherever the portrait is shown.</summary>
        public static void RegisterEmissionForSprite(Sprite portrait, Sprite emission) => RegisterEmission(portrait.texture, emission.texture);

        internal static void RegisterEmission(Texture portrait, Texture emission) => emissions[portrait] = emission;

        public static Sprite ConvertTexture(Texture2D texture, Vector2? pivot = null)
            => texture == null ? null : Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), pivot ?? new Vector2(0.5f, 0.5f));

        /// <summary>A card shows the emission registered for its portrait.</summary>
        [HarmonyPatch(typeof(DiskCardGame.Card), nameof(DiskCardGame.Card.RenderCard))]
        private static class RenderEmissionPatch
        {
            private static void Postfix(DiskCardGame.Card __instance)
            {
                Texture portrait = __instance.RenderInfo.portrait;
                __instance.RenderInfo.portraitEmission = portrait != null && emissions.TryGetValue(portrait, out Texture emission) ? emission : null;
            }
        }
    }
}
