/*
 * Builds one localised line per reward, keyed by ID_REWARD_ plus the upper-cased reward type and
 * formatted with the reward's int and string values. The lines are joined by newlines into a
 * single label. The caller decides whether the collect button shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Lists the loyalty rewards just granted.</summary>
public class UIDailyMissionRewardPopUp : UIPopup
{
    [SerializeField]
    private Text m_rewardsLabel;
    [SerializeField]
    private GameObject m_collectButton;

    public void Populate(object source, List<GameReward> rewards, bool showCollect)
    {
        List<string> lines = new List<string>();
        foreach (GameReward reward in rewards)
        {
            lines.Add(UILocalise.GetLocalizedString("ID_REWARD_" + reward.Type.ToString().ToUpper(), reward.DataInt, reward.DataString));
        }
        m_rewardsLabel.text = string.Join("\n", lines.ToArray());
        m_collectButton.SetActive(showCollect);
    }

    public void _OnButtonClick_Collect()
    {
        // Passes null rather than this popup, so PopupManager decides which popup closes.
        PopupManager.Instance.ClosePopup(null);
    }
}
