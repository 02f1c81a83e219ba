// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class SetTracker
{
    public GameRandom Random { get; set; }
    public int CurrentIndex { get; set; }
}
