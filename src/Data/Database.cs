// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Data
{
    public class Database
    {
        public static Database Instance { get; set; }
        public T GetData<T>() { throw new System.NotImplementedException(); }
    }
}
