// Stand-in for the Unity engine: turns asset files (Resources, bundles) into engine objects by extension and asked type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine;

internal static class AssetReader
{
    private const string TextExtensions = ".txt.json.xml.csv.tsv.bytes.html.htm.yaml.yml.";
    private const string ImageExtensions = ".png.jpg.jpeg.";
    private const string AudioExtensions = ".wav.ogg.mp3.";

    internal static Object Read(string name, string extension, Func<byte[]> read, Type type, Func<string, Type, Object> resolve)
    {
        string ext = extension.ToLowerInvariant() + ".";
        Object asset = null;
        if (ext.Length > 2 && TextExtensions.Contains(ext))
        {
            byte[] bytes = read();
            // A .json file becomes a ScriptableObject built from its fields, where Unity loads
            // such a file only as a TextAsset.
            asset = ext == ".json." ? ReadScriptableObject(bytes, type, resolve) : null;
            asset = asset ?? (type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(bytes) : null);
        }
        else if (ext.Length > 2 && ImageExtensions.Contains(ext) && (type == typeof(Sprite) || type.IsAssignableFrom(typeof(Texture2D))))
        {
            byte[] b = read();
            bool png = b.Length > 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
            // Only a PNG's width and height are read from its header, and no pixels are decoded;
            // other images come out 1 by 1, unlike Unity's imported textures.
            Texture2D texture = new Texture2D(png ? (b[18] << 8) | b[19] : 1, png ? (b[22] << 8) | b[23] : 1);
            texture.name = name;
            asset = type == typeof(Sprite) ? Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f)) : texture;
        }
        else if (ext.Length > 2 && AudioExtensions.Contains(ext) && type.IsAssignableFrom(typeof(AudioClip)))
        {
            // Any audio file gives a one-second mono clip of 44100 samples, whatever the file
            // holds.
            asset = AudioClip.Create(name, 44100, 1, 44100, false);
        }
        if (asset != null)
        {
            asset.name = name;
        }
        return asset;
    }

    private static ScriptableObject ReadScriptableObject(byte[] bytes, Type type, Func<string, Type, Object> resolve)
    {
        if (!typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(Object))
        {
            return null;
        }
        JsonElement root;
        try
        {
            root = JsonFields.Parse(Encoding.UTF8.GetString(bytes));
        }
        catch (JsonException)
        {
            return null;
        }
        Type assetType = type.IsAbstract || type == typeof(Object) ? null : type;
        if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("$type", out JsonElement named))
        {
            Type declared = FindType(named.GetString());
            assetType = declared != null && type.IsAssignableFrom(declared) && typeof(ScriptableObject).IsAssignableFrom(declared) ? declared : null;
        }
        return assetType == null || root.ValueKind != JsonValueKind.Object ? null : (ScriptableObject)JsonFields.CreateAsset(assetType, root, resolve);
    }

    private static Type FindType(string name)
    {
        foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            Type found = Array.Find(types, t => t != null && (t.FullName == name || t.Name == name));
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    internal static List<string> FilesNamed(string path)
    {
        string dir = Path.GetDirectoryName(path);
        string name = Path.GetFileName(path);
        List<string> found = new List<string>();
        if (Directory.Exists(dir))
        {
            found.AddRange(Directory.GetFiles(dir, name + ".*"));
            found.Sort(StringComparer.Ordinal);
        }
        return found;
    }
}
