// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class UILeaderboardRewardPopup : UIPopup
{
    public void UpdateInfo(int rank, int score, int tier, IList<GameReward> rewards, IList<GameReward> perkPackRewards) { throw new System.NotImplementedException(); }
}
