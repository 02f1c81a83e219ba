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
    public struct Matrix4x4
    {
        public static Matrix4x4 identity { get; set; }
        public Matrix4x4 inverse { get { throw new System.NotImplementedException(); } }
        public Vector3 MultiplyPoint3x4(Vector3 point) { throw new System.NotImplementedException(); }
        public Vector3 MultiplyVector(Vector3 vector) { throw new System.NotImplementedException(); }
        public void SetColumn(int index, Vector4 column) { throw new System.NotImplementedException(); }
        public void SetTRS(Vector3 pos, Quaternion q, Vector3 s) { throw new System.NotImplementedException(); }
        public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs) { throw new System.NotImplementedException(); }
    }
}
