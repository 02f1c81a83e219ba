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
    public sealed class Animation : Behaviour
    {
        public bool Play() { throw new System.NotImplementedException(); }
        public bool Play(string animation) { throw new System.NotImplementedException(); }
        public bool isPlaying { get { throw new System.NotImplementedException(); } }
        public bool IsPlaying(string name) { throw new System.NotImplementedException(); }
    }
}
