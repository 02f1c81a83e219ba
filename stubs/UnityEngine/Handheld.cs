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
    public sealed class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { throw new System.NotImplementedException(); }
        public static void StartActivityIndicator() { throw new System.NotImplementedException(); }
        public static void StopActivityIndicator() { throw new System.NotImplementedException(); }
    }
}
