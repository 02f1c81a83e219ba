// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class RewardTierManager : MelriLor.Core.Singleton<RewardTierManager>
{
    public bool RewardTiersReady { get; set; }
    public RewardTier GetRewardTier(int tier) { throw new System.NotImplementedException(); }
}
