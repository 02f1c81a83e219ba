// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class PerkData
{
    public string ShortName { get; set; }
    public string Name { get; set; }
    public Sprite Icon { get; set; }
}
