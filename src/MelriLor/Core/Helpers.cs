// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.Core
{
    public static class Helpers
    {
        public static bool TryGetNumericValue<T>(IDictionary<string, object> data, string key, T defaultValue, out T value) { throw new System.NotImplementedException(); }
        public static bool TryGetTypedValue<T>(IDictionary<string, object> data, string key, T defaultValue, out T value) { throw new System.NotImplementedException(); }
    }
}
