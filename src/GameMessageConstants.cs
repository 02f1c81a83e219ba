// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class GameMessageConstants
{
    public const string AdCampaignVersion = "";
    public const string Partition = "";
    public const string RewardRank = "";
    public const string RewardScore = "";
    public const string RewardTier = "";
    public const string RewardsSoftCurrency = "";
    public const string RewardsHardCurrency = "";
    public const string RewardsTokens = "";
    public const string RewardsPerkType = "";
    public const string RewardsPerkAmount = "";
    public const string RewardsPerkPack = "";
    public const string RewardsPerkSlotNumber = "";
    public const string RewardsPowerUpType = "";
    public const string RewardsPowerUpLevel = "";
    public const string RewardsShips = "";
    public const string RewardsShipSkins = "";
    public const string RewardsShipModules = "";
}
