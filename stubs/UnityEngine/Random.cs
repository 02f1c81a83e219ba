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
    public static class Random
    {
        public static float Range(float minInclusive, float maxInclusive) { throw new System.NotImplementedException(); }
        public static int Range(int minInclusive, int maxExclusive) { throw new System.NotImplementedException(); }
    }
}
