// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.Analytics
{
    public class AnalyticEvent
    {
        public void AddInt(string key, int value) { throw new System.NotImplementedException(); }
        public void AddString(string key, string value) { throw new System.NotImplementedException(); }
        public void Send() { throw new System.NotImplementedException(); }
    }
}
