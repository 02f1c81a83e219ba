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
    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Vector3 localPosition { get; set; }
        public Quaternion rotation { get; set; }
        public Transform parent { get; set; }
        public int childCount { get; set; }
        public Matrix4x4 localToWorldMatrix { get; set; }
        public void SetParent(Transform parent) { throw new System.NotImplementedException(); }
        public void SetParent(Transform parent, bool worldPositionStays) { throw new System.NotImplementedException(); }
        public Transform GetChild(int index) { throw new System.NotImplementedException(); }
        public Transform FindChild(string n) { throw new System.NotImplementedException(); }
        public void Translate(Vector3 translation) { throw new System.NotImplementedException(); }
        public void Rotate(Vector3 eulers) { throw new System.NotImplementedException(); }
    }
}
