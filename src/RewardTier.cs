// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class RewardTier
{
    public List<GameReward> GameRewards { get; set; }
    public string GetRanksString() { throw new System.NotImplementedException(); }
}
