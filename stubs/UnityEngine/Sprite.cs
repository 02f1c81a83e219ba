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
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { throw new System.NotImplementedException(); }
    }
}
