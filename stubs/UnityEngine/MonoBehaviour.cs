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
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { throw new System.NotImplementedException(); }
        public void StopCoroutine(IEnumerator routine) { throw new System.NotImplementedException(); }
    }
}
