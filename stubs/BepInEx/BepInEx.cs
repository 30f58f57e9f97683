// Stand-in for the BepInEx mod loader: the plugin base class and attributes, logging and Paths.
using System;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }

        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        [Flags]
        public enum DependencyFlags { HardDependency = 1, SoftDependency = 2 }

        public string DependencyGUID { get; }
        public DependencyFlags Flags { get; }

        public BepInDependency(string DependencyGUID, DependencyFlags Flags = DependencyFlags.HardDependency)
        {
            this.DependencyGUID = DependencyGUID;
            this.Flags = Flags;
        }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            var meta = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
            // A plugin class without a BepInPlugin attribute gets a logger named after its type in
            // this stub, whereas real BepInEx throws when that attribute is missing.
            Logger = new Logging.ManualLogSource(meta?.Name ?? GetType().Name);
        }

        public Logging.ManualLogSource Logger { get; }
    }

    public static class Paths
    {
        /// <summary>The folder the plugins (and their content packs) are loaded from.</summary>
        public static string PluginPath { get; set; }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public string SourceName { get; }

        public ManualLogSource(string sourceName) { SourceName = sourceName; }

        public void LogInfo(object data) => Write("Info", data);
        public void LogWarning(object data) => Write("Warning", data);
        public void LogError(object data) => Write("Error", data);

        private void Write(string level, object data)
        {
            // Writes straight to the console, whereas real BepInEx passes messages to its
            // registered log listeners.
            Console.WriteLine($"[{level,-7}:{SourceName}] {data}");
        }
    }
}
