// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class PremiumManager : MelriLor.Core.Singleton<PremiumManager>
{
    public int NumberOfShardsPerZone { get; set; }
    public bool ShardCollectionEnabled { get; set; }
    public GameObject PremiumPickupPrefab { get; set; }
    public bool IndexValid(int index) { throw new System.NotImplementedException(); }
    public int NumberShardsCollectedInSection(int section) { throw new System.NotImplementedException(); }
}
