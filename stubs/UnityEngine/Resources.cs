// Stand-in for the Unity engine: Resources, files under the Resources folder beside the running binary (or EngineHost.ResourcesPath).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Resources
{
    private static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
    private static readonly Dictionary<(string, Type), Object> s_cache = new Dictionary<(string, Type), Object>();

    public static Object Load(string path) => Load(path, typeof(Object));
    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

    public static Object Load(string path, Type systemTypeInstance)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        Type type = systemTypeInstance ?? typeof(Object);
        path = path.Replace('\\', '/').Trim('/');
        if (s_registered.TryGetValue(path, out Object registered) && type.IsInstanceOfType(registered) && registered)
        {
            return registered;
        }
        (string, Type) key = (path.ToLowerInvariant(), type);
        if (!s_cache.TryGetValue(key, out Object asset) || !asset)
        {
            string root = EngineHost.ResourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            asset = null;
            foreach (string file in AssetReader.FilesNamed(Path.Combine(root, path)))
            {
                asset = asset ?? AssetReader.Read(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file), () => File.ReadAllBytes(file), type, null);
            }
            s_cache[key] = asset;
        }
        return asset;
    }

    public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
    /// <summary>
    /// The asset loads synchronously, so it is ready as soon as the request returns. Unity loads it
    /// in the background over several frames.
    /// </summary>
    public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest { m_asset = Load(path, type) };

    /// <summary>
    /// Only the cache entry is removed, so the next Load reads the file again. Unity frees the
    /// asset's memory instead.
    /// </summary>
    public static void UnloadAsset(Object assetToUnload)
    {
        foreach (KeyValuePair<(string, Type), Object> entry in new List<KeyValuePair<(string, Type), Object>>(s_cache))
        {
            if (ReferenceEquals(entry.Value, assetToUnload))
            {
                s_cache.Remove(entry.Key);
            }
        }
    }

    /// <summary>
    /// Nothing is unloaded here, while Unity frees assets that nothing references.
    /// </summary>
    public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_immediate = true };

    internal static void Register(string path, Object asset) => s_registered[path.Replace('\\', '/').Trim('/')] = asset;

    internal static void Clear()
    {
        s_registered.Clear();
        s_cache.Clear();
    }
}
