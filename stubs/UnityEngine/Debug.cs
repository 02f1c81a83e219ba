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
    public static class Debug
    {
        public static void Log(object message) { throw new System.NotImplementedException(); }
        public static void LogError(object message) { throw new System.NotImplementedException(); }
        public static void LogWarning(object message) { throw new System.NotImplementedException(); }
    }
}
