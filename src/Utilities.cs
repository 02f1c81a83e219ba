// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class Utilities
{
    public static string FormatCurrency(this int amount) { throw new System.NotImplementedException(); }
    public static string FormatDistanceWithMeasurement(this int distance) { throw new System.NotImplementedException(); }
    public static void SetText(this Text text, string value) { throw new System.NotImplementedException(); }
    public static void ToggleObject(this GameObject obj, bool enable) { throw new System.NotImplementedException(); }
    public static void ToggleObject(this Component obj, bool enable) { throw new System.NotImplementedException(); }
    public static void CleanUpAnimation(GameObject root) { throw new System.NotImplementedException(); }
}
