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
    public class Graphics
    {
        public sealed class BlitRecord
        {
            public Material Material;
            public int Pass;
        }
        public static BlitRecord LastBlit { get; set; }
        public static void Blit(Texture source, RenderTexture dest) { throw new System.NotImplementedException(); }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { throw new System.NotImplementedException(); }
    }
}
