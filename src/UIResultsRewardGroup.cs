/*
 * Shows the last entry of a reward list as at most one icon under this object, keeping a pool of
 * icon instances between calls. Initialise picks that reward and finds its sprite name and display
 * text in the perk or power-up databases, or uses the premium currency sprite for hard currency.
 * It then asks GetNextRewardIcon for the icon at the current index. GetNextRewardIcon reuses a
 * pooled icon or instantiates one, then copies the icon and description layout from the prefab
 * that matches the reward kind. DeleteUnusedIcons runs last and destroys every pooled icon from
 * the first unfilled index onward.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIResultsRewardGroup : MonoBehaviour
{
    /// <summary>
    /// Template instantiated for every new pooled icon, and the layout source for non-currency
    /// rewards.
    /// </summary>
    public UIRewardIcon RewardIconPrefab;
 	/// <summary>
 	/// Never instantiated; only its icon size, description transform values and description active
 	/// state are copied onto currency icons.
 	/// </summary>
 	public UIRewardIcon CurrencyRewardIconPrefab;
    public CurrencyIcons CurrencyIcons;
    /// <summary>
    /// Icons created so far, in fill order; entries past the last filled index are destroyed at the
    /// end of Initialise.
    /// </summary>
    private List<UIRewardIcon> m_rewardIconPool = new List<UIRewardIcon>();
    /// <summary>
    /// Reset to true on each Initialise and left true for an empty or null list; false only when
    /// the last reward is not hard currency.
    /// </summary>
    public bool IsCurrencyOnly { get; set; }

    public void Initialise(IList<GameReward> nextRewards)
    {
        // Count of icons filled in this call, which is also the pool index the next icon takes and
        // the cut-off for DeleteUnusedIcons.
        int currentIndex = 0;

		IsCurrencyOnly = true;

        // With no next reward, icons from a previous call are cleared before returning.
        if(nextRewards == null || nextRewards.Count == 0)
        {
            DeleteUnusedIcons(currentIndex);
            return;
        }

        if(nextRewards != null)
		{
			// Only the last reward decides the flag, e.g. a list of [Perk, HardCurrency] leaves
			// IsCurrencyOnly true.
			GameReward reward = nextRewards[nextRewards.Count - 1];
			if (reward.Type != RewardType.HardCurrency)
			{
				IsCurrencyOnly = false;
			}
		}

        if (nextRewards != null)
        {
            // Currently only support showing one reward so just get the last and sort from there.
            GameReward reward = nextRewards[nextRewards.Count - 1];
            // Both stay empty for reward types other than Perk and PowerUp, or when the database
            // lookup fails, and then no icon is shown for a non-currency reward.
            string iconLocation = string.Empty;
            string textString = string.Empty;
            if (reward.Type == RewardType.Perk)
            {
                PerkData perkData = PerkDatabase.Instance.GetPerkByShortName(reward.DataString);
                if (perkData != null)
                {
                    // Only the sprite's asset name is kept; Resources.Load below finds it only if
                    // an asset with that name sits under a Resources folder.
                    iconLocation = perkData.Icon.name;
                    textString = perkData.Name;
                }
                else
                {
                    Debug.Log("Could not find data on next level reward type! ID:" + reward.DataString);
                }
            }
            else if (reward.Type == RewardType.PowerUp)
            {
                PowerUpData powerUpData = PowerUpDatabase.Instance.GetPowerUpByShortName(reward.DataString);
                if (powerUpData != null)
                {
                    iconLocation = powerUpData.Icon.name;
                    textString = powerUpData.Name;
                }
                else
                {
                    Debug.Log("Could not find data on next level reward type! ID:" + reward.DataString);
                }
            }

            // IsCurrencyOnly is always true when the type is HardCurrency here, so the type alone
            // picks this branch; without CurrencyIcons nothing is shown and the index stays 0.
            if (reward.Type == RewardType.HardCurrency && IsCurrencyOnly)
            {
                if (CurrencyIcons != null)
                {
					UIRewardIcon icon = GetNextRewardIcon(currentIndex, true);
					icon.SetNewIcon(CurrencyIcons.Premium);
					// Every hard currency reward uses the premium sprite, with the amount
					// formatted by Utilities.FormatCurrency.
					icon.SetNewDescription(Utilities.FormatCurrency(reward.DataInt));

                    currentIndex++;
                }
            }
            else if (!string.IsNullOrEmpty(iconLocation))
            {
                UIRewardIcon icon = GetNextRewardIcon(currentIndex);
                icon.SetNewIcon(Resources.Load<Sprite>(iconLocation));
                // The perk or power-up name is used as a localisation key.
                icon.SetNewDescription(UILocalise.GetLocalizedString(textString));
                currentIndex++;
            }
        }

        // Runs after filling, so a call that shows one icon reuses the pooled instance from an
        // earlier call, while a call that shows none destroys it.
        DeleteUnusedIcons(currentIndex);
    }

    /// <summary>
    /// Indices are filled in order, so index is at most the pool count, and a new icon is appended
    /// at exactly that index.
    /// </summary>
    private UIRewardIcon GetNextRewardIcon(int index, bool isCurrency = false)
    {
        UIRewardIcon icon = null;
        if (index >= m_rewardIconPool.Count)
        {
            GameObject iconGo = Instantiate(RewardIconPrefab.gameObject) as GameObject;
            // worldPositionStays false keeps the prefab's local layout under this object.
            iconGo.transform.SetParent(transform, false);
            iconGo.gameObject.SetActive(true);
            icon = iconGo.GetComponent<UIRewardIcon>();
            m_rewardIconPool.Add(icon);
        }
        else
        {
            icon = m_rewardIconPool[index];
        }

        // Layout is overwritten on reused icons too, so an icon that showed currency last time
        // gets the standard layout back.
        if (isCurrency)
        {
            icon.Icon.rectTransform.sizeDelta = CurrencyRewardIconPrefab.Icon.rectTransform.sizeDelta;
            icon.Description.rectTransform.anchorMax = CurrencyRewardIconPrefab.Description.rectTransform.anchorMax;
            icon.Description.rectTransform.anchorMin = CurrencyRewardIconPrefab.Description.rectTransform.anchorMin;
            icon.Description.rectTransform.sizeDelta = CurrencyRewardIconPrefab.Description.rectTransform.sizeDelta;
            icon.Description.rectTransform.pivot = CurrencyRewardIconPrefab.Description.rectTransform.pivot;
            icon.Description.rectTransform.anchoredPosition = CurrencyRewardIconPrefab.Description.rectTransform.anchoredPosition;
            icon.Description.gameObject.SetActive(CurrencyRewardIconPrefab.Description.gameObject.activeSelf);
        }
        else{
            icon.Icon.rectTransform.sizeDelta = RewardIconPrefab.Icon.rectTransform.sizeDelta;
            icon.Description.rectTransform.anchorMax = RewardIconPrefab.Description.rectTransform.anchorMax;
            icon.Description.rectTransform.anchorMin = RewardIconPrefab.Description.rectTransform.anchorMin;
            icon.Description.rectTransform.sizeDelta = RewardIconPrefab.Description.rectTransform.sizeDelta;
            icon.Description.rectTransform.pivot = RewardIconPrefab.Description.rectTransform.pivot;
            icon.Description.rectTransform.anchoredPosition = RewardIconPrefab.Description.rectTransform.anchoredPosition;
            icon.Description.gameObject.SetActive(RewardIconPrefab.Description.gameObject.activeSelf);
        }

        return icon;
    }

    private void DeleteUnusedIcons(int indexUsed)
    {
        if (indexUsed < m_rewardIconPool.Count)
        {
            // Iterates from the end so RemoveAt shifts no entry still to be visited; e.g. with
            // count 3 and indexUsed 1, indices 2 then 1 are removed.
            for (int i = m_rewardIconPool.Count - 1; i >= indexUsed; i--)
            {
                Destroy(m_rewardIconPool[i].gameObject);
                m_rewardIconPool.RemoveAt(i);
            }
        }
    }
}
