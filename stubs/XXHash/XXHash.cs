// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class XXHash
{
    public XXHash(int seed) { }
    public uint GetHash(int buf) { throw new System.NotImplementedException(); }
}
