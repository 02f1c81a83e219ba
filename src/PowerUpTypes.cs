// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class PowerUpTypes
{
    public static PowerUpType Convert(string name) { throw new System.NotImplementedException(); }
}
