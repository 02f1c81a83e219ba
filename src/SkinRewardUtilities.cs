/// <summary>
/// Finds the skin that a reward names.
/// </summary>
public static class SkinRewardUtilities
{
    /// <summary>
    /// Matches the id against each skin's type name, ship by ship in table order, and returns the
    /// first match. An id that matches no type gives null.
    /// </summary>
    public static Skin GetSkinReward(string skinId)
    {
        foreach (ShipData ship in ShipManager.Instance.Ships)
        {
            Skin skin = ship.Skins.Find(s => s.Data.Type.ToString() == skinId);
            if (skin != null)
            {
                return skin;
            }
        }
        return null;
    }

    public static Skin GetSkinReward(GameReward reward)
    {
        // Only a ShipSkins reward names a skin, through its DataString. Any other type, or a null
        // reward, gives null.
        return reward != null && reward.Type == RewardType.ShipSkins ? GetSkinReward(reward.DataString) : null;
    }

    /// <summary>
    /// The first skin among the tier's rewards.
    /// </summary>
    public static Skin GetSkinReward(RewardTier tier)
    {
        foreach (GameReward reward in tier.GameRewards)
        {
            Skin skin = GetSkinReward(reward);
            if (skin != null)
            {
                return skin;
            }
        }
        return null;
    }
}
