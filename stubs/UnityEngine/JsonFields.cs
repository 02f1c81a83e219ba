// Stand-in for the Unity engine: fills serialized fields (public or [SerializeField]) of assets from JSON, by field name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine;

internal static class JsonFields
{
    private static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();
    private static readonly JsonDocumentOptions s_options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

    internal static JsonElement Parse(string json)
    {
        using (JsonDocument document = JsonDocument.Parse(json.TrimStart('\uFEFF'), s_options))
        {
            return document.RootElement.Clone();
        }
    }

    internal static Object CreateAsset(Type type, JsonElement json, Func<string, Type, Object> resolve)
    {
        ScriptableObject asset = ScriptableObject.CreateBare(type);
        if (asset == null)
        {
            return null;
        }
        Fill(asset, json, resolve);
        asset.Enable();
        return asset;
    }

    internal static void Fill(object target, JsonElement json, Func<string, Type, Object> resolve)
    {
        List<FieldInfo> fields = Fields(target.GetType());
        foreach (JsonProperty property in json.EnumerateObject())
        {
            FieldInfo field = Match(fields, property.Name);
            if (field != null)
            {
                field.SetValue(target, Read(property.Value, field.FieldType, field.GetValue(target), resolve));
            }
        }
    }

    /// <summary>
    /// Names are matched exactly first, then ignoring case, and each pass also tries the "m_"
    /// prefix, so "Speed" finds a field m_speed in the second pass; Unity's JsonUtility matches
    /// field names exactly.
    /// </summary>
    private static FieldInfo Match(List<FieldInfo> fields, string name)
    {
        foreach (StringComparison comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
        {
            foreach (FieldInfo field in fields)
            {
                if (string.Equals(field.Name, name, comparison) || string.Equals(field.Name, "m_" + name, comparison))
                {
                    return field;
                }
            }
        }
        return null;
    }

    private static List<FieldInfo> Fields(Type type)
    {
        List<FieldInfo> fields;
        if (s_fields.TryGetValue(type, out fields))
        {
            return fields;
        }
        fields = new List<FieldInfo>();
        for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Readonly public fields pass this test and get filled here, whereas Unity's
                // serializer skips readonly fields.
                if (!field.IsDefined(typeof(NonSerializedAttribute), false) && (field.IsPublic || field.IsDefined(typeof(SerializeField), true)))
                {
                    fields.Add(field);
                }
            }
        }
        s_fields[type] = fields;
        return fields;
    }

    internal static object Read(JsonElement value, Type type, object existing, Func<string, Type, Object> resolve)
    {
        if (value.ValueKind == JsonValueKind.Null || value.ValueKind == JsonValueKind.Undefined)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        if (type == typeof(string))
        {
            return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
        }
        if (type == typeof(bool))
        {
            return value.ValueKind == JsonValueKind.True || (value.ValueKind == JsonValueKind.String && value.GetString().ToLowerInvariant() == "true") || (value.ValueKind == JsonValueKind.Number && value.GetDouble() != 0);
        }
        if (type.IsEnum)
        {
            return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString(), true) : Enum.ToObject(type, value.GetInt64());
        }
        if (type.IsPrimitive || type == typeof(decimal))
        {
            object raw = value.ValueKind == JsonValueKind.String ? value.GetString() : (object)value.GetDecimal();
            return Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
        }
        if (typeof(Object).IsAssignableFrom(type))
        {
            if (value.ValueKind == JsonValueKind.String)
            {
                return resolve != null ? resolve(value.GetString(), type) : Resources.Load(value.GetString(), type);
            }
            return value.ValueKind == JsonValueKind.Object && typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract ? CreateAsset(type, value, resolve) : null;
        }
        if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
        {
            Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            if (value.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement item in value.EnumerateArray())
                {
                    list.Add(Read(item, element, null, resolve));
                }
            }
            if (!type.IsArray)
            {
                return list;
            }
            Array array = Array.CreateInstance(element, list.Count);
            list.CopyTo(array, 0);
            return array;
        }
        if (type == typeof(Color) && value.ValueKind == JsonValueKind.String)
        {
            string hex = value.GetString().TrimStart('#');
            float[] c = { 0f, 0f, 0f, 1f };
            for (int i = 0; i < 4 && i * 2 + 2 <= hex.Length; i++)
            {
                c[i] = int.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
            }
            return new Color(c[0], c[1], c[2], c[3]);
        }
        // Any class or struct is filled here, with or without [Serializable], whereas Unity's
        // serializer only handles custom types marked [Serializable].
        object instance = existing != null && existing.GetType() == type && !(existing is Color tint && tint == default(Color)) ? existing : New(type);
        List<FieldInfo> fields = Fields(type);
        if (value.ValueKind == JsonValueKind.Array)
        {
            int i = 0;
            foreach (JsonElement item in value.EnumerateArray())
            {
                if (i < fields.Count)
                {
                    fields[i].SetValue(instance, Read(item, fields[i].FieldType, null, resolve));
                }
                i++;
            }
        }
        else if (value.ValueKind == JsonValueKind.Object)
        {
            Fill(instance, value, resolve);
        }
        return instance;
    }

    private static object New(Type type)
    {
        if (type == typeof(Color))
        {
            return new Color(0f, 0f, 0f, 1f);
        }
        if (type.IsValueType)
        {
            return Activator.CreateInstance(type);
        }
        try
        {
            return Activator.CreateInstance(type, true);
        }
        catch (MissingMethodException)
        {
            return RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
