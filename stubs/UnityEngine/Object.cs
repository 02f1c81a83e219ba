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
    public class Object
    {
        public string name { get; set; }
        public HideFlags hideFlags { get; set; }
        public static void Destroy(Object obj) { throw new System.NotImplementedException(); }
        public static void DestroyImmediate(Object obj) { throw new System.NotImplementedException(); }
        public static T Instantiate<T>(T original) where T : Object { throw new System.NotImplementedException(); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { throw new System.NotImplementedException(); }
        public static Object FindObjectOfType(Type type) { throw new System.NotImplementedException(); }
        public static T FindObjectOfType<T>() where T : Object { throw new System.NotImplementedException(); }
        public static Object[] FindObjectsOfType(Type type) { throw new System.NotImplementedException(); }
        public static implicit operator bool(Object exists) { throw new System.NotImplementedException(); }
        public static bool operator ==(Object x, Object y) { throw new System.NotImplementedException(); }
        public static bool operator !=(Object x, Object y) { throw new System.NotImplementedException(); }
    }
}
