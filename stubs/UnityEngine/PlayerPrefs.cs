// Stand-in for the Unity engine: PlayerPrefs, kept in PlayerPrefs.json under Application.persistentDataPath (written on every change).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

public class PlayerPrefs
{
    private static Dictionary<string, string[]> s_values;
    private static string s_file;

    private static Dictionary<string, string[]> Values
    {
        get
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (s_values == null || s_file != file)
            {
                s_file = file;
                s_values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)) : null;
                s_values = s_values ?? new Dictionary<string, string[]>();
            }
            return s_values;
        }
    }

    public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
    public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
    public static void SetString(string key, string value) => Set(key, "string", value ?? "");
    public static int GetInt(string key) => GetInt(key, 0);
    public static float GetFloat(string key) => GetFloat(key, 0f);
    public static string GetString(string key) => GetString(key, "");

    public static int GetInt(string key, int defaultValue)
    {
        string text = Get(key, "int");
        return text == null ? defaultValue : int.Parse(text, CultureInfo.InvariantCulture);
    }

    public static float GetFloat(string key, float defaultValue)
    {
        string text = Get(key, "float");
        return text == null ? defaultValue : float.Parse(text, CultureInfo.InvariantCulture);
    }

    public static string GetString(string key, string defaultValue) => Get(key, "string") ?? defaultValue;
    public static bool HasKey(string key) => Values.ContainsKey(key);

    public static void DeleteKey(string key)
    {
        if (Values.Remove(key))
        {
            Save();
        }
    }

    public static void DeleteAll()
    {
        Values.Clear();
        Save();
    }

    public static void Save()
    {
        Dictionary<string, string[]> values = Values;
        File.WriteAllText(s_file, JsonSerializer.Serialize(values));
    }

    private static void Set(string key, string type, string value)
    {
        Values[key] = new[] { type, value };
        Save();
    }

    private static string Get(string key, string type)
    {
        string[] entry;
        return Values.TryGetValue(key, out entry) && entry.Length == 2 && entry[0] == type ? entry[1] : null;
    }
}
