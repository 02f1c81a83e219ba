// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        public void GetUIVertexStream(List<UIVertex> stream) { throw new System.NotImplementedException(); }
        public void Clear() { throw new System.NotImplementedException(); }
        public void AddUIVertexTriangleStream(List<UIVertex> verts) { throw new System.NotImplementedException(); }
    }
}
