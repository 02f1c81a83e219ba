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
    public class ServiceManager
    {
        public T GetService<T>() where T : class { throw new System.NotImplementedException(); }
    }
}
