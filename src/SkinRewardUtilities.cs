// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class SkinRewardUtilities
{
    public static Skin GetSkinReward(string skinId) { throw new System.NotImplementedException(); }
    public static Skin GetSkinReward(GameReward reward) { throw new System.NotImplementedException(); }
    public static Skin GetSkinReward(RewardTier tier) { throw new System.NotImplementedException(); }
}
