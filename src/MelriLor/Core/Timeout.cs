// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.Core
{
    public class Timeout
    {
        public Timeout() { }
        public bool HasExpired() { throw new System.NotImplementedException(); }
        public void SaveTime() { throw new System.NotImplementedException(); }
        public void SetTimeout(float seconds) { throw new System.NotImplementedException(); }
    }
}
