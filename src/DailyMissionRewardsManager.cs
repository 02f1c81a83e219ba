// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class DailyMissionRewardsManager : MelriLor.Core.Singleton<DailyMissionRewardsManager>
{
    public GameReward GetLoyaltyGameReward(int rewardIndex) { throw new System.NotImplementedException(); }
    public List<GameReward> PopulateRewards(GameReward reward) { throw new System.NotImplementedException(); }
    public IList<GameReward> CreatePerkPack(int packType, bool large = false) { throw new System.NotImplementedException(); }
}
