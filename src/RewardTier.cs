using System.Collections.Generic;

/// <summary>A tournament prize tier: the ranks it covers and what they win. Tier 1 is the top.</summary>
public class RewardTier
{
    public int Tier;
    public int FirstRank;
    public int LastRank;

    public RewardTier(int tier, int firstRank, int lastRank, List<GameReward> rewards)
    {
        Tier = tier;
        FirstRank = firstRank;
        LastRank = lastRank;
        GameRewards = rewards;
    }

    public List<GameReward> GameRewards { get; private set; }

    public string GetRanksString()
    {
        return FirstRank == LastRank ? FirstRank.ToString() : FirstRank + " - " + LastRank;
    }
}
