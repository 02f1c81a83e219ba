// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ResourcesObject
{
    public T LoadAs<T>(bool param) where T : Object { throw new System.NotImplementedException(); }
    public void Unload() { throw new System.NotImplementedException(); }
}
