// Stand-in for BepInEx's chainloader: loads every plugin assembly in a folder, orders the plugins so
// that each dependency loads first, skips (and logs) a plugin whose hard dependency is missing, and
// puts each plugin on its own GameObject so that its Awake runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx.Bootstrap
{
    public class PluginInfo
    {
        public BepInPlugin Metadata { get; internal set; }
        public BaseUnityPlugin Instance { get; internal set; }
        public Type PluginType { get; internal set; }
        public IEnumerable<BepInDependency> Dependencies { get; internal set; }
    }

    public static class Chainloader
    {
        private static readonly ManualLogSource log = new ManualLogSource("BepInEx");

        /// <summary>The plugins loaded, by GUID, in load order.</summary>
        public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();

        public static GameObject ManagerObject { get; private set; }

        /// <summary>Loads every plugin found in the assemblies of the folder (Paths.PluginPath by default).</summary>
        public static void Start(string folder = null)
        {
            // This stub's Start accepts a folder, whereas real BepInEx's Start takes no argument
            // and always scans Paths.PluginPath.
            folder ??= Paths.PluginPath;
            ManagerObject ??= new GameObject("BepInEx_Manager");
            var found = new Dictionary<string, PluginInfo>();
            foreach (string path in Directory.GetFiles(folder, "*.dll", SearchOption.AllDirectories).OrderBy(p => p, StringComparer.Ordinal))
            {
                Type[] types;
                try
                {
                    types = LoadAssembly(path).GetTypes();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (Type type in types.Where(t => typeof(BaseUnityPlugin).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    var meta = type.GetCustomAttribute<BepInPlugin>();
                    if (meta == null || found.ContainsKey(meta.GUID) || PluginInfos.ContainsKey(meta.GUID)) continue;
                    found[meta.GUID] = new PluginInfo
                    {
                        Metadata = meta,
                        PluginType = type,
                        Dependencies = type.GetCustomAttributes<BepInDependency>().ToList()
                    };
                }
            }

            // A plugin whose assembly builds on another plugin's assembly (a library such as the modding
            // API) loads after it, as if it declared a soft dependency.
            foreach (PluginInfo info in found.Values)
            {
                var referenced = new HashSet<string>(info.PluginType.Assembly.GetReferencedAssemblies().Select(a => a.Name));
                info.Dependencies = info.Dependencies.Concat(found.Values
                    .Where(o => o != info && referenced.Contains(o.PluginType.Assembly.GetName().Name))
                    .Select(o => new BepInDependency(o.Metadata.GUID, BepInDependency.DependencyFlags.SoftDependency))).ToList();
            }

            var visiting = new HashSet<string>();
            foreach (string guid in found.Keys.OrderBy(g => g, StringComparer.Ordinal))
                Load(guid, found, visiting);
        }

        private static bool Load(string guid, Dictionary<string, PluginInfo> found, HashSet<string> visiting)
        {
            if (PluginInfos.ContainsKey(guid)) return true;
            if (!found.TryGetValue(guid, out PluginInfo info) || !visiting.Add(guid)) return false;
            foreach (BepInDependency dep in info.Dependencies)
            {
                bool loaded = Load(dep.DependencyGUID, found, visiting);
                if (!loaded && dep.Flags.HasFlag(BepInDependency.DependencyFlags.HardDependency))
                {
                    log.LogError($"Could not load [{info.Metadata.Name} {info.Metadata.Version}] because it has a missing dependency: {dep.DependencyGUID}");
                    found.Remove(guid);
                    return false;
                }
            }
            log.LogInfo($"Loading [{info.Metadata.Name} {info.Metadata.Version}]");
            var go = new GameObject(info.Metadata.GUID);
            go.transform.SetParent(ManagerObject.transform);
            PluginInfos[guid] = info;
            try
            {
                info.Instance = (BaseUnityPlugin)go.AddComponent(info.PluginType);
            }
            catch (Exception e)
            {
                // In this stub, a plugin whose component fails to be added stays in PluginInfos
                // and still counts as loaded for its dependents, whereas real BepInEx removes it
                // from PluginInfos and marks it invalid.
                log.LogError($"Error loading [{info.Metadata.Name}]: {(e is TargetInvocationException t ? t.InnerException : e)}");
            }
            return true;
        }

        private static Assembly LoadAssembly(string path)
        {
            AssemblyName name = AssemblyName.GetAssemblyName(path);
            Assembly loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name.Name);
            if (loaded != null) return loaded;
            try
            {
                return Assembly.Load(name);
            }
            catch (FileNotFoundException)
            {
                return Assembly.LoadFrom(path);
            }
        }
    }
}
