// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class UIRankIcon : MonoBehaviour
{
    public void UpdateIcon(RewardTier tier) { throw new System.NotImplementedException(); }
}
