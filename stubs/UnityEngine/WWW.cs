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
    public class WWW : CustomYieldInstruction
    {
        public string error { get; set; }
        public bool isDone { get; set; }
        public AssetBundle assetBundle { get; set; }
        public static WWW LoadFromCacheOrDownload(string url, int version) { throw new System.NotImplementedException(); }
    }
}
