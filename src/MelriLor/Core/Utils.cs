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
    public static class Utils
    {
        public static void AddChild(GameObject parent, GameObject child) { throw new System.NotImplementedException(); }
    }
}
