// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class LeaderboardManager : MelriLor.Core.Singleton<LeaderboardManager>
{
    public static event Action LeaderboardUpdatedEvent;
    public static event Action LeaderboardExpiredEvent;
    public bool HasLeaderboardData { get; set; }
    public bool HasValidLeaderboard { get; set; }
    public bool HasLeaderboardExpired { get; set; }
    public bool IsLeaderboardRefreshing { get; set; }
    public bool IsPlayerOnCurrentLeaderboard { get; set; }
    public bool IsLeaderboardActive { get; set; }
    public bool ShouldShowLeaderboardExpiredPopup { get; set; }
    public int PlayersRank { get; set; }
    public int PlayersScore { get; set; }
    public void ShowLeaderboardExpiredPopup() { throw new System.NotImplementedException(); }
}
