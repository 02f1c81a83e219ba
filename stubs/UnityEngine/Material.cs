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
    public class Material : Object
    {
        public Material(Shader shader) { }
        public void SetFloat(string name, float value) { throw new System.NotImplementedException(); }
        public void SetTexture(string name, Texture value) { throw new System.NotImplementedException(); }
        public void SetMatrix(string name, Matrix4x4 value) { throw new System.NotImplementedException(); }
        public float GetFloat(string name) { throw new System.NotImplementedException(); }
        public Texture GetTexture(string name) { throw new System.NotImplementedException(); }
        public Matrix4x4 GetMatrix(string name) { throw new System.NotImplementedException(); }
    }
}
