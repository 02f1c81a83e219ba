/// <summary>
/// The keys of a server message's data and of a reward item's JSON.
/// </summary>
public static class GameMessageConstants
{
    /// <summary>
    /// The data is matched by these string values, not by the constant names, so a constant can be
    /// renamed freely while its value must stay as the data spells it.
    /// </summary>
    public const string AdCampaignVersion = "adCampaignVersion";
    public const string Partition = "partition";
    /// <summary>
    /// The reward keys drop the Reward or Rewards prefix of their constants, so RewardRank is
    /// looked up as "rank".
    /// </summary>
    public const string RewardRank = "rank";
    public const string RewardScore = "score";
    public const string RewardTier = "tier";
    public const string RewardsSoftCurrency = "softCurrency";
    public const string RewardsHardCurrency = "hardCurrency";
    public const string RewardsTokens = "tokens";
    public const string RewardsPerkType = "perkType";
    public const string RewardsPerkAmount = "perkAmount";
    public const string RewardsPerkPack = "perkPack";
    /// <summary>
    /// The key is the short "perkSlot", not the constant's full name.
    /// </summary>
    public const string RewardsPerkSlotNumber = "perkSlot";
    public const string RewardsPowerUpType = "powerUpType";
    public const string RewardsPowerUpLevel = "powerUpLevel";
    public const string RewardsShips = "ships";
    public const string RewardsShipSkins = "shipSkins";
    public const string RewardsShipModules = "shipModules";
}
