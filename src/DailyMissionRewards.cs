using System.Collections.Generic;

/// <summary>Grants daily mission and loyalty rewards to the profile.</summary>
public class DailyMissionRewards
{
    public void CollectRewards(object source, List<GameReward> rewards, bool showPopup)
    {
        RewardHandler.Instance.ActivateRewards(rewards, false, false, false, showPopup, "dailymission");
    }
}
