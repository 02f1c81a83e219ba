// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class DailyMissionManager : MelriLor.Core.Singleton<DailyMissionManager>
{
    public bool IsResetQueued { get; set; }
    public bool HasCompletedDailyMissions { get; set; }
    public bool HasCollectedDailyReward { get; set; }
    public bool IsAllMissionsCollected { get; set; }
    public int RewardIndex { get; set; }
    public Skin AwardedSkin { get; set; }
    public DailyMissionRewards Rewards { get; set; }
    public void RolloverToNextDay() { throw new System.NotImplementedException(); }
}
