/*
 * Each time the screen is enabled it refills its rows from the tier table and hides rows past the
 * last known tier, then lets the base class run its own enable.
 */
using UnityEngine;

/// <summary>Lists the tournament's prize tiers, the player's own marked; back returns to the garage.</summary>
public class PrizeTierScreen : UIScreen
{
    [SerializeField]
    private UIRewardTier[] m_rows;

    protected override void Awake()
    {
        base.Awake();
        InitialiseButtonSFX();
    }

    protected override void OnEnable()
    {
        RewardTier current = RewardTierManager.Instance.GetTierForRank(LeaderboardManager.Instance.PlayersRank);
        for (int i = 0; i < m_rows.Length; i++)
        {
            // Row i shows tier i + 1, so the rows run top tier first; while the tiers are not yet
            // fetched, GetRewardTier gives null and every row is hidden.
            RewardTier tier = RewardTierManager.Instance.GetRewardTier(i + 1);
            m_rows[i].gameObject.SetActive(tier != null);
            if (tier != null)
            {
                m_rows[i].UpdateInfo(tier, tier == current);
            }
        }
        base.OnEnable();
    }

    public void _OnButtonClick_TransitionBack()
    {
        UIController.Instance.SetPreviousSelection(null);
        HangarController.Instance.EnterHangar();
        UIController.Transitioner.Transition(UITransitioner.TransitionType.Backward, this, UIController.GarageScreen);
    }
}
