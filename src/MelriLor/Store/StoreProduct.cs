// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.Store
{
    public class StoreProduct
    {
        public string Identifier { get; set; }
        public string Category { get; set; }
        public Dictionary<string, string> Properties { get; set; }
    }
}
