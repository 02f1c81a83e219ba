// Stand-in for the Unity engine: AssetBundle, a folder or zip file whose files are read as for Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine;

public class AssetBundle : Object
{
    private readonly List<string> m_paths = new List<string>();
    private readonly Dictionary<string, Func<byte[]>> m_files = new Dictionary<string, Func<byte[]>>(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<(string, Type), Object> m_loaded = new Dictionary<(string, Type), Object>();

    private AssetBundle()
    {
    }

    internal static AssetBundle Open(string path)
    {
        AssetBundle bundle = new AssetBundle();
        bundle.name = Path.GetFileNameWithoutExtension(path);
        if (Directory.Exists(path))
        {
            List<string> files = new List<string>(Directory.GetFiles(path, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
            {
                bundle.Add(Path.GetRelativePath(path, file), () => File.ReadAllBytes(file));
            }
            return bundle;
        }
        try
        {
            using (ZipArchive zip = ZipFile.OpenRead(path))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (entry.FullName.EndsWith("/"))
                    {
                        continue;
                    }
                    MemoryStream data = new MemoryStream();
                    using (Stream stream = entry.Open())
                    {
                        stream.CopyTo(data);
                    }
                    byte[] bytes = data.ToArray();
                    bundle.Add(entry.FullName, () => bytes);
                }
            }
        }
        catch (InvalidDataException)
        {
            Debug.LogError("The file can not be loaded as an AssetBundle: " + path);
            return null;
        }
        return bundle;
    }

    private void Add(string relativePath, Func<byte[]> read)
    {
        string path = relativePath.Replace('\\', '/');
        m_paths.Add(path);
        m_files[path] = read;
    }

    public string[] GetAllAssetNames() => m_paths.ToArray();

    public bool Contains(string name) => Find(name) != null;

    public T[] LoadAllAssets<T>() where T : Object
    {
        List<T> found = new List<T>();
        foreach (Object asset in LoadAllAssets(typeof(T)))
        {
            found.Add((T)asset);
        }
        return found.ToArray();
    }

    public Object[] LoadAllAssets() => LoadAllAssets(typeof(Object));

    public Object[] LoadAllAssets(Type type)
    {
        List<Object> found = new List<Object>();
        foreach (string path in m_paths)
        {
            Object asset = Load(path, type);
            if (asset != null)
            {
                found.Add(asset);
            }
        }
        return found.ToArray();
    }

    public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;

    public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));

    public Object LoadAsset(string name, Type type)
    {
        string path = Find(name);
        return path == null ? null : Load(path, type);
    }

    public void Unload(bool unloadAllLoadedObjects)
    {
        if (unloadAllLoadedObjects)
        {
            foreach (Object asset in m_loaded.Values)
            {
                if (asset != null)
                {
                    asset.m_destroyed = true;
                }
            }
        }
        m_loaded.Clear();
        m_destroyed = true;
    }

    private string Find(string name)
    {
        string wanted = name.Replace('\\', '/');
        foreach (string path in m_paths)
        {
            string withoutExtension = path.Substring(0, path.Length - Path.GetExtension(path).Length);
            if (string.Equals(path, wanted, StringComparison.OrdinalIgnoreCase) || string.Equals(withoutExtension, wanted, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileName(withoutExtension), wanted, StringComparison.OrdinalIgnoreCase))
            {
                return path;
            }
        }
        return null;
    }

    private Object Load(string path, Type type)
    {
        (string, Type) key = (path, type);
        Object asset;
        if (!m_loaded.TryGetValue(key, out asset))
        {
            asset = AssetReader.Read(Path.GetFileNameWithoutExtension(path), Path.GetExtension(path), m_files[path], type, Resolve);
            m_loaded[key] = asset;
        }
        return asset;
    }

    private Object Resolve(string name, Type type)
    {
        return LoadAsset(name, type) ?? Resources.Load(name, type);
    }
}
