// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class CoinPickUp : MonoBehaviour
{
    public bool CoinCacheEffectActive { get; set; }
    public bool MagnetEffectActive { get; set; }
    public void UpdateCoinCacheEffect() { throw new System.NotImplementedException(); }
    public void UpdateMagnetEffect() { throw new System.NotImplementedException(); }
}
