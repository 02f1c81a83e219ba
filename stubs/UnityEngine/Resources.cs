// Stand-in for the Unity engine: Resources, files under the Resources folder beside the running binary (or EngineHost.ResourcesPath).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Resources
{
    private static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
    private static readonly Dictionary<(string, Type), Object> s_cache = new Dictionary<(string, Type), Object>();

    private static string Root => EngineHost.ResourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources");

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
        Object registered;
        if (s_registered.TryGetValue(path, out registered) && type.IsInstanceOfType(registered) && registered)
        {
            return registered;
        }
        (string, Type) key = (path.ToLowerInvariant(), type);
        Object cached;
        if (s_cache.TryGetValue(key, out cached) && cached)
        {
            return cached;
        }
        Object asset = null;
        foreach (string file in AssetReader.FilesNamed(Path.Combine(Root, path)))
        {
            asset = AssetReader.Read(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file), () => File.ReadAllBytes(file), type, null);
            if (asset != null)
            {
                break;
            }
        }
        s_cache[key] = asset;
        return asset;
    }

    public static T[] LoadAll<T>(string path) where T : Object
    {
        List<T> found = new List<T>();
        foreach (Object asset in LoadAll(path, typeof(T)))
        {
            found.Add((T)asset);
        }
        return found.ToArray();
    }

    public static Object[] LoadAll(string path, Type systemTypeInstance)
    {
        List<Object> found = new List<Object>();
        string prefix = path.Replace('\\', '/').Trim('/');
        string dir = Path.Combine(Root, prefix);
        if (Directory.Exists(dir))
        {
            List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
            {
                string relative = Path.GetRelativePath(Root, file).Replace('\\', '/');
                Object asset = Load(relative.Substring(0, relative.Length - Path.GetExtension(relative).Length), systemTypeInstance);
                if (asset != null && !found.Contains(asset))
                {
                    found.Add(asset);
                }
            }
        }
        foreach (KeyValuePair<string, Object> entry in s_registered)
        {
            if ((prefix.Length == 0 || entry.Key.StartsWith(prefix + "/", StringComparison.OrdinalIgnoreCase)) && systemTypeInstance.IsInstanceOfType(entry.Value) && !found.Contains(entry.Value))
            {
                found.Add(entry.Value);
            }
        }
        return found.ToArray();
    }

    public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));

    public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));

    public static ResourceRequest LoadAsync(string path, Type type)
    {
        ResourceRequest request = new ResourceRequest();
        request.m_asset = Load(path, type);
        return request;
    }

    public static void UnloadAsset(Object assetToUnload)
    {
        List<(string, Type)> keys = new List<(string, Type)>();
        foreach (KeyValuePair<(string, Type), Object> entry in s_cache)
        {
            if (ReferenceEquals(entry.Value, assetToUnload))
            {
                keys.Add(entry.Key);
            }
        }
        foreach ((string, Type) key in keys)
        {
            s_cache.Remove(key);
        }
    }

    public static AsyncOperation UnloadUnusedAssets()
    {
        AsyncOperation operation = new AsyncOperation();
        operation.m_immediate = true;
        return operation;
    }

    internal static void Register(string path, Object asset)
    {
        s_registered[path.Replace('\\', '/').Trim('/')] = asset;
    }

    internal static void Clear()
    {
        s_registered.Clear();
        s_cache.Clear();
    }
}
