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
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) { }
        public Color[] GetPixels() { throw new System.NotImplementedException(); }
        public void SetPixels(Color[] colors) { throw new System.NotImplementedException(); }
        public void Apply() { throw new System.NotImplementedException(); }
    }
}
