// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }
        public void AddListener(UnityAction call) { throw new System.NotImplementedException(); }
        public void RemoveListener(UnityAction call) { throw new System.NotImplementedException(); }
        public void Invoke() { throw new System.NotImplementedException(); }
    }
}
