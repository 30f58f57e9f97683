// Stand-in for Unity's assets: textures (LoadImage reads the PNG header), sprites, materials,
// asset bundles (a stand-in bundle whose assets are blank), and logging.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads width and height from the PNG header; false when the bytes are no PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
                return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture?.name };
    }

    public class Shader : Object
    {
        /// <summary>The texture slots every shader here has: the main texture and its emission.</summary>
        internal static readonly string[] TextureSlots = { "_MainTex", "_EmissionMap" };

        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Shader shader { get; set; }

        /// <summary>A material of the shader: it has the shader's texture slots, empty.</summary>
        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader?.name;
            foreach (string slot in Shader.TextureSlots) properties[slot] = null;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var kv in source.properties) properties[kv.Key] = kv.Value;
        }

        public bool HasProperty(string property) => properties.ContainsKey(property);
        public Texture GetTexture(string property) => properties.TryGetValue(property, out object v) ? v as Texture : null;
        public void SetTexture(string property, Texture value) => properties[property] = value;
    }

    /// <summary>A stand-in bundle: any named asset loads as a blank object of the asked type.</summary>
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null;

        public T LoadAsset<T>(string assetName) where T : Object
        {
            object asset = typeof(T) == typeof(Material) ? new Material(Shader.Find(assetName)) : Activator.CreateInstance(typeof(T), true);
            var o = (T)asset;
            o.name = assetName;
            return o;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + message);
        public static void LogError(object message) => Console.WriteLine("[Error] " + message);
        public static void LogException(Exception e) => Console.WriteLine("[Exception] " + e);
    }
}

namespace UnityEngine
{
    /// <summary>An easing curve; tweens here move at once, so it holds nothing.</summary>
    public class AnimationCurve { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
