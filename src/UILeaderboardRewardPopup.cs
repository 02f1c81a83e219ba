using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a tournament's result (rank, score, tier) and the rewards won. Closing it counts the currencies up on the
/// garage display, then opens the duplicate-skin popup when a duplicate skin's gems are still to be shown.
/// </summary>
public class UILeaderboardRewardPopup : UIPopup
{
    [SerializeField]
    private Text m_rankLabel;

    [SerializeField]
    private Text m_scoreLabel;

    [SerializeField]
    private Text m_tierLabel;

    [SerializeField]
    private Text m_rewardsLabel;

    private List<GameReward> m_rewards = new List<GameReward>();

    /// <summary>
    /// The rewards are listed a line each; a perk pack is listed as the perks it held.
    /// </summary>
    public void UpdateInfo(int rank, int score, int tier, IList<GameReward> rewards, IList<GameReward> perkPackRewards)
    {
        m_rankLabel.text = rank.ToString();
        m_scoreLabel.text = score.ToString("N0");
        m_tierLabel.text = tier.ToString();

        m_rewards = new List<GameReward>(rewards);
        List<string> lines = new List<string>();
        foreach (GameReward reward in rewards)
        {
            if (reward.Type == RewardType.PerkPack || reward.Type == RewardType.PerkPackLarge)
            {
                continue;
            }
            lines.Add(Describe(reward));
        }
        if (perkPackRewards != null)
        {
            foreach (GameReward reward in perkPackRewards)
            {
                lines.Add(Describe(reward));
            }
        }
        m_rewardsLabel.text = string.Join("\n", lines);
    }

    public override void OnBeginTransitionOut()
    {
        base.OnBeginTransitionOut();
        GarageCurrencyDisplay display = UIController.Instance.HUD.GarageCurrencyDisplay;
        display.DelayUpdateUntilAnimationStarts = false;
        display.ActivateRewards(m_rewards);
        m_rewards = new List<GameReward>();
    }

    public override void OnTransitionOutFinished()
    {
        base.OnTransitionOutFinished();
        if (ShipManager.Instance.DuplicateSkinValue > 0)
        {
            PopupManager.Instance.OpenPopup<DuplicateSkinPopup>(false);
        }
    }

    /// <summary>
    /// Triggered by a button.
    /// </summary>
    public void _OnButtonClick_Close()
    {
        PopupManager.Instance.ClosePopup<UILeaderboardRewardPopup>();
    }

    private static string Describe(GameReward reward)
    {
        if (string.IsNullOrEmpty(reward.DataString))
        {
            return Utilities.FormatCurrency(reward.DataInt) + " " + reward.Type;
        }
        return reward.DataInt > 0 ? reward.DataString + " x" + reward.DataInt : reward.DataString;
    }
}
