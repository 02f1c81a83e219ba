// Stand-in for the Unity engine: AssetBundle, a folder or zip file whose files are read as for Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine;

public class AssetBundle : Object
{
    private readonly List<KeyValuePair<string, Func<byte[]>>> m_files = new List<KeyValuePair<string, Func<byte[]>>>();
    private readonly Dictionary<(string, Type), Object> m_loaded = new Dictionary<(string, Type), Object>();

    private AssetBundle()
    {
    }

    /// <summary>
    /// A bundle here is a folder of files or a zip archive, not Unity's bundle format; a path that
    /// is neither makes ZipFile.OpenRead throw, where Unity's loading returns null.
    /// </summary>
    internal static AssetBundle Open(string path)
    {
        AssetBundle bundle = new AssetBundle();
        bundle.name = Path.GetFileNameWithoutExtension(path);
        if (Directory.Exists(path))
        {
            List<string> files = new List<string>(Directory.GetFiles(path, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            files.ForEach(file => bundle.m_files.Add(new KeyValuePair<string, Func<byte[]>>(Path.GetRelativePath(path, file).Replace('\\', '/'), () => File.ReadAllBytes(file))));
            return bundle;
        }
        try
        {
            using (ZipArchive zip = ZipFile.OpenRead(path))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    MemoryStream data = new MemoryStream();
                    using (Stream stream = entry.Open())
                    {
                        stream.CopyTo(data);
                    }
                    bundle.m_files.Add(new KeyValuePair<string, Func<byte[]>>(entry.FullName, data.ToArray));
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

    public T[] LoadAllAssets<T>() where T : Object => Array.ConvertAll(LoadAllAssets(typeof(T)), asset => (T)asset);
    public Object[] LoadAllAssets() => LoadAllAssets(typeof(Object));

    public Object[] LoadAllAssets(Type type)
    {
        List<Object> found = new List<Object>();
        foreach (KeyValuePair<string, Func<byte[]>> file in m_files)
        {
            Object asset = Load(file, type);
            if (asset != null)
            {
                found.Add(asset);
            }
        }
        return found.ToArray();
    }

    public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;

    public Object LoadAsset(string name, Type type)
    {
        foreach (KeyValuePair<string, Func<byte[]>> file in m_files)
        {
            string path = file.Key;
            string bare = path.Substring(0, path.Length - Path.GetExtension(path).Length);
            if (string.Equals(path, name, StringComparison.OrdinalIgnoreCase) || string.Equals(bare, name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileName(bare), name, StringComparison.OrdinalIgnoreCase))
            {
                return Load(file, type);
            }
        }
        return null;
    }

    public void Unload(bool unloadAllLoadedObjects)
    {
        foreach (Object asset in m_loaded.Values)
        {
            if (asset != null && unloadAllLoadedObjects)
            {
                asset.m_destroyed = true;
            }
        }
        m_loaded.Clear();
        m_destroyed = true;
    }

    private Object Load(KeyValuePair<string, Func<byte[]>> file, Type type)
    {
        // Zip folder entries, whose names end in /, yield null.
        if (!m_loaded.TryGetValue((file.Key, type), out Object asset) && !file.Key.EndsWith("/"))
        {
            asset = AssetReader.Read(Path.GetFileNameWithoutExtension(file.Key), Path.GetExtension(file.Key), file.Value, type, (name, t) => LoadAsset(name, t) ?? Resources.Load(name, t));
            m_loaded[(file.Key, type)] = asset;
        }
        return asset;
    }
}
