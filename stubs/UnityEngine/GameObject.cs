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
    public sealed class GameObject : Object
    {
        public GameObject(string name) { }
        public Transform transform { get; set; }
        public GameObject gameObject { get; set; }
        public bool activeSelf { get; set; }
        public bool activeInHierarchy { get; set; }
        public int layer { get; set; }
        public string tag { get; set; }
        public void SetActive(bool value) { throw new System.NotImplementedException(); }
        public bool CompareTag(string tag) { throw new System.NotImplementedException(); }
        public T GetComponent<T>() { throw new System.NotImplementedException(); }
        public T[] GetComponents<T>() { throw new System.NotImplementedException(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { throw new System.NotImplementedException(); }
        public T AddComponent<T>() where T : Component { throw new System.NotImplementedException(); }
        public static GameObject Find(string name) { throw new System.NotImplementedException(); }
        public static GameObject FindGameObjectWithTag(string tag) { throw new System.NotImplementedException(); }
    }
}
