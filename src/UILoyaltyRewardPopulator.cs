/*
 * Refreshes both labels each time OnDayReset is called. The day shown is the manager's zero-based
 * reward index plus one, so index 0 reads as day 1.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Shows the loyalty streak's day and the reward that completing today's missions earns.</summary>
public class UILoyaltyRewardPopulator : MonoBehaviour
{
    [SerializeField]
    private Text m_dayLabel;
    [SerializeField]
    private Text m_rewardLabel;

    public void OnDayReset()
    {
        int index = DailyMissionManager.Instance.RewardIndex;
        GameReward reward = DailyMissionRewardsManager.Instance.GetLoyaltyGameReward(index);
        m_dayLabel.text = UILocalise.GetLocalizedString("ID_LOYALTY_DAY", index + 1);
        // The upper-cased reward type picks the text key.
        m_rewardLabel.text = UILocalise.GetLocalizedString("ID_REWARD_" + reward.Type.ToString().ToUpper(), reward.DataInt, reward.DataString);
    }
}
