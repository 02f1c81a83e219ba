// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.Advertising
{
    public class Interstitial
    {
        public Interstitial.AdState State { get; set; }
        public event Action<Interstitial> Finished;
        public bool Show() { throw new System.NotImplementedException(); }
        public void Destroy() { throw new System.NotImplementedException(); }

        public enum AdState
        {
            Ready,
        }
    }
}
