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
    public class Application
    {
        public static bool isPlaying { get; set; }
        public static void Quit() { throw new System.NotImplementedException(); }
        public static void LoadLevel(string name) { throw new System.NotImplementedException(); }
        public static void LoadLevelAdditive(string name) { throw new System.NotImplementedException(); }
        public static void OpenURL(string url) { throw new System.NotImplementedException(); }
    }
}
