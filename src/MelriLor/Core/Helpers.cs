using System;
using System.Collections.Generic;

namespace MelriLor.Core
{
    public static class Helpers
    {
        /// <summary>
        /// Reads a number (of any numeric type) under key as T. A missing key or a value that is no number gives false
        /// and defaultValue.
        /// </summary>
        public static bool TryGetNumericValue<T>(IDictionary<string, object> data, string key, T defaultValue, out T value)
        {
            object raw;
            if (data != null && data.TryGetValue(key, out raw) && raw != null && IsNumber(raw))
            {
                value = (T)Convert.ChangeType(raw, typeof(T));
                return true;
            }
            value = defaultValue;
            return false;
        }

        /// <summary>
        /// Reads the value under key when it is a T; otherwise false and defaultValue.
        /// </summary>
        public static bool TryGetTypedValue<T>(IDictionary<string, object> data, string key, T defaultValue, out T value)
        {
            object raw;
            if (data != null && data.TryGetValue(key, out raw) && raw is T)
            {
                value = (T)raw;
                return true;
            }
            value = defaultValue;
            return false;
        }

        private static bool IsNumber(object raw)
        {
            return raw is long || raw is int || raw is double || raw is float || raw is decimal || raw is short || raw is byte;
        }
    }
}
