/*
 * Turns JSON text into plain .NET values (dictionaries, lists, strings, longs, doubles and
 * booleans), the shapes that Helpers' TryGet methods read. Deserialise parses the text once, and
 * Convert recurses over each element, copying every value out before the parsed document is
 * disposed.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace MelriLor.Core
{
    public static class JSON
    {
        /// <summary>
        /// Objects become IDictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole numbers long, other numbers
        /// double. Null or malformed text gives null.
        /// </summary>
        public static object Deserialise(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            try
            {
                // The document is disposed on leaving this block, but Convert has already copied
                // everything into new objects, so nothing returned refers to it.
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    return Convert(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object Convert(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> data = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        // A repeated property name overwrites the earlier entry, so the last value
                        // wins.
                        data[property.Name] = Convert(property.Value);
                    }
                    return data;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(Convert(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long whole;
                    // For example, 42 gives long 42, while 42.5 or 1e20 (beyond long's range)
                    // gives a double.
                    return element.TryGetInt64(out whole) ? (object)whole : element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    // JSON null, and any other kind, becomes null.
                    return null;
            }
        }
    }
}
