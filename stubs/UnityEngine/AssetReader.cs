// Stand-in for the Unity engine: turns asset files (Resources, bundles) into engine objects by extension and asked type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine;

internal static class AssetReader
{
    private static readonly string[] s_textExtensions = { ".txt", ".json", ".xml", ".csv", ".tsv", ".bytes", ".html", ".htm", ".yaml", ".yml" };
    private static readonly string[] s_imageExtensions = { ".png", ".jpg", ".jpeg" };
    private static readonly string[] s_audioExtensions = { ".wav", ".ogg", ".mp3" };

    internal static Object Read(string name, string extension, Func<byte[]> read, Type type, Func<string, Type, Object> resolve)
    {
        type = type ?? typeof(Object);
        extension = extension.ToLowerInvariant();
        Object asset = null;
        if (Array.IndexOf(s_textExtensions, extension) >= 0)
        {
            byte[] bytes = read();
            if (extension == ".json")
            {
                asset = ReadScriptableObject(bytes, type, resolve);
            }
            if (asset == null && type.IsAssignableFrom(typeof(TextAsset)))
            {
                asset = new TextAsset(bytes);
            }
        }
        else if (Array.IndexOf(s_imageExtensions, extension) >= 0 && (type == typeof(Sprite) || type.IsAssignableFrom(typeof(Texture2D))))
        {
            byte[] bytes = read();
            bool png = bytes.Length > 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
            Texture2D texture = new Texture2D(png ? BigEndian(bytes, 16) : 1, png ? BigEndian(bytes, 20) : 1);
            texture.name = name;
            asset = type == typeof(Sprite) ? Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f)) : texture;
        }
        else if (Array.IndexOf(s_audioExtensions, extension) >= 0 && type.IsAssignableFrom(typeof(AudioClip)))
        {
            asset = ReadAudio(name, read());
        }
        if (asset != null)
        {
            asset.name = name;
        }
        return asset;
    }

    private static int BigEndian(byte[] bytes, int offset)
    {
        return (bytes[offset] << 24) | (bytes[offset + 1] << 16) | (bytes[offset + 2] << 8) | bytes[offset + 3];
    }

    private static AudioClip ReadAudio(string name, byte[] bytes)
    {
        int channels = 1;
        int frequency = 44100;
        int bits = 16;
        int samples = frequency;
        if (bytes.Length > 12 && Encoding.ASCII.GetString(bytes, 0, 4) == "RIFF")
        {
            for (int i = 12; i + 8 <= bytes.Length;)
            {
                string id = Encoding.ASCII.GetString(bytes, i, 4);
                int size = BitConverter.ToInt32(bytes, i + 4);
                if (id == "fmt " && i + 24 <= bytes.Length)
                {
                    channels = BitConverter.ToInt16(bytes, i + 10);
                    frequency = BitConverter.ToInt32(bytes, i + 12);
                    bits = BitConverter.ToInt16(bytes, i + 22);
                }
                else if (id == "data")
                {
                    samples = size / Math.Max(1, channels * bits / 8);
                    break;
                }
                i += 8 + size + (size & 1);
            }
        }
        return AudioClip.Create(name, samples, channels, frequency, false);
    }

    private static ScriptableObject ReadScriptableObject(byte[] bytes, Type type, Func<string, Type, Object> resolve)
    {
        bool wantsAsset = typeof(ScriptableObject).IsAssignableFrom(type);
        if (!wantsAsset && type != typeof(Object))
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
        if (root.ValueKind != JsonValueKind.Object)
        {
            return null;
        }
        Type assetType = wantsAsset && !type.IsAbstract ? type : null;
        JsonElement named;
        if (root.TryGetProperty("$type", out named) && named.ValueKind == JsonValueKind.String)
        {
            Type declared = FindType(named.GetString());
            if (declared == null || !type.IsAssignableFrom(declared) || !typeof(ScriptableObject).IsAssignableFrom(declared))
            {
                return null;
            }
            assetType = declared;
        }
        return assetType == null ? null : (ScriptableObject)JsonFields.CreateAsset(assetType, root, resolve);
    }

    internal static Type FindType(string name)
    {
        foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type found = assembly.GetType(name);
            if (found != null)
            {
                return found;
            }
        }
        foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            try
            {
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.Name == name)
                    {
                        return type;
                    }
                }
            }
            catch (System.Reflection.ReflectionTypeLoadException)
            {
            }
        }
        return null;
    }

    internal static List<string> FilesNamed(string path)
    {
        List<string> found = new List<string>();
        string dir = Path.GetDirectoryName(path);
        string name = Path.GetFileName(path);
        if (!Directory.Exists(dir))
        {
            return found;
        }
        foreach (string file in Directory.GetFiles(dir))
        {
            if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase))
            {
                found.Add(file);
            }
        }
        found.Sort((a, b) => (Path.GetFileNameWithoutExtension(a) == name ? 0 : 1).CompareTo(Path.GetFileNameWithoutExtension(b) == name ? 0 : 1));
        return found;
    }
}
