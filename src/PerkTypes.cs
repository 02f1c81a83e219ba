// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class PerkTypes
{
    public static PerkType Convert(string name) { throw new System.NotImplementedException(); }
    public static PerkType Convert(int value) { throw new System.NotImplementedException(); }
}
