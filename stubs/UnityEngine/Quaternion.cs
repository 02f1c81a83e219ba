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
    public struct Quaternion
    {
        public static Quaternion identity { get; set; }
        public static Quaternion Euler(Vector3 euler) { throw new System.NotImplementedException(); }
        public static Vector3 operator *(Quaternion rotation, Vector3 point) { throw new System.NotImplementedException(); }
    }
}
