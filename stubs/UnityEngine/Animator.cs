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
    public class Animator : Behaviour
    {
        public float speed { get; set; }
        public void SetTrigger(string name) { throw new System.NotImplementedException(); }
        public void SetBool(string name, bool value) { throw new System.NotImplementedException(); }
        public bool GetBool(string name) { throw new System.NotImplementedException(); }
        public void SetInteger(string name, int value) { throw new System.NotImplementedException(); }
        public int GetInteger(string name) { throw new System.NotImplementedException(); }
        public void SetFloat(string name, float value) { throw new System.NotImplementedException(); }
        public float GetFloat(string name) { throw new System.NotImplementedException(); }
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { throw new System.NotImplementedException(); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { throw new System.NotImplementedException(); }
    }
}
