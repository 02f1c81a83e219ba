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
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public Vector3(float x, float y, float z) { }
        public static Vector3 zero { get; set; }
        public static Vector3 one { get; set; }
        public static Vector3 up { get; set; }
        public static Vector3 down { get; set; }
        public static Vector3 left { get; set; }
        public static Vector3 right { get; set; }
        public static float Distance(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
        public static Vector3 operator -(Vector3 a) { throw new System.NotImplementedException(); }
        public static Vector3 operator *(Vector3 a, float d) { throw new System.NotImplementedException(); }
    }
}
