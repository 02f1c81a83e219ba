// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class Skin
{
    public bool Unlocked { get; set; }
    public string LocalisedName { get; set; }
    public ResourcesObject PrizeIcon { get; set; }
    public SkinData Data { get; set; }
}
