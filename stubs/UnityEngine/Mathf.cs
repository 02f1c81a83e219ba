// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Clamp01(float value) { throw new System.NotImplementedException(); }
        public static float Min(float a, float b) { throw new System.NotImplementedException(); }
        public static float Max(float a, float b) { throw new System.NotImplementedException(); }
        public static int Max(int a, int b) { throw new System.NotImplementedException(); }
        public static float Lerp(float a, float b, float t) { throw new System.NotImplementedException(); }
        public static int CeilToInt(float f) { throw new System.NotImplementedException(); }
        public static int FloorToInt(float f) { throw new System.NotImplementedException(); }
    }
}
