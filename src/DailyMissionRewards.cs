// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class DailyMissionRewards
{
    public void CollectRewards(object source, List<GameReward> rewards, bool showPopup) { throw new System.NotImplementedException(); }
}
