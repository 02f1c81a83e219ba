// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class LeaderboardUIHelper
{
    public static void ShowLeaderboardLoadingWheel(GameObject loadingWheel, bool show) { throw new System.NotImplementedException(); }
    public static void ChangeNextTierInfoText(GameObject nextTierInfo, string text) { throw new System.NotImplementedException(); }
    public static void UpdateNextTierInfo(GameObject nextTierInfo, UIRankIcon rankIcon) { throw new System.NotImplementedException(); }
}
