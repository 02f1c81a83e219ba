/*
 * Static helpers that set leaderboard UI objects and do nothing when an object is null.
 * UpdateNextTierInfo looks up the tier for the player's rank, takes the tier numbered one lower as
 * the next one, and writes its localised rank range to every Text under the given object.
 */
using UnityEngine;
using UnityEngine.UI;
using MelriLor.Core;

public static class LeaderboardUIHelper
{
    public static void ShowLeaderboardLoadingWheel(GameObject loadingWheel, bool show)
    {
        if (loadingWheel != null)
        {
            loadingWheel.SetActive(show);
        }
    }

    public static void ChangeNextTierInfoText(GameObject nextTierInfo, string text)
    {
        if (nextTierInfo != null)
        {
            // The true argument includes inactive children.
            foreach (Text label in nextTierInfo.GetComponentsInChildren<Text>(true))
            {
                label.text = text;
            }
        }
    }

    /// <summary>Names the tier above the player's (the top tier keeps itself) and shows its icon.</summary>
    public static void UpdateNextTierInfo(GameObject nextTierInfo, UIRankIcon rankIcon)
    {
        RewardTierManager tiers = Singleton<RewardTierManager>.Instance;
        // PlayersRank is 0 when the player is off the board; if no tier matches, the UI is left as
        // it was.
        RewardTier current = tiers.GetTierForRank(Singleton<LeaderboardManager>.Instance.PlayersRank);
        if (current == null)
        {
            return;
        }

        // When no tier has the lower number, as at the top, the current tier is shown.
        RewardTier next = tiers.GetRewardTier(current.Tier - 1) ?? current;
        ChangeNextTierInfoText(nextTierInfo, UILocalise.GetLocalizedString("ID_LB_NEXT_TIER", next.GetRanksString()));
        if (rankIcon != null)
        {
            rankIcon.UpdateIcon(next);
        }
    }
}
