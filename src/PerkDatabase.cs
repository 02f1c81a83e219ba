// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class PerkDatabase
{
    public static PerkDatabase Instance { get; set; }
    public PerkData GetPerkByEnum(PerkType type) { throw new System.NotImplementedException(); }
    public PerkData GetPerkByShortName(string shortName) { throw new System.NotImplementedException(); }
}
