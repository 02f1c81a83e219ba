/*
 * Fills one row of a reward tier list: the rank range, which reward kinds the tier gives, and a
 * skin preview. UpdateInfo first hides every optional part, then walks the tier's rewards and
 * shows only those present, so a reused row keeps nothing from a previous tier. Skin icons filled
 * during the call are recorded so UnloadResources can release their loaded sprites later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRewardTier : MonoBehaviour 
{
	public GameObject CurrentTier;
	public Text RankingRange;
	public Text SoftCurrency;
	public Text HardCurrency;
	public GameObject Tokens;
	public GameObject Perks;
	public UISkinReward SkinIcon;
    /// <summary>
    /// Recreated on every UpdateInfo, so UnloadResources releases only skins populated by the
    /// latest call.
    /// </summary>
    private List<UISkinReward> SkinRewards = new List<UISkinReward>();

    public void UpdateInfo(RewardTier tier, bool isCurrentTier)
    {
        SkinRewards = new List<UISkinReward>();

        SetActive(CurrentTier, isCurrentTier);
        SetActive(SoftCurrency.gameObject, false);
        SetActive(HardCurrency.gameObject, false);
        SetActive(Tokens, false);
        SetActive(Perks, false);
        SetActive(SkinIcon.gameObject, false);

        // Inactive children are included, so rank icons under hidden objects are updated too.
        var rankIcons = transform.GetComponentsInChildren<UIRankIcon>(true);
        foreach (var item in rankIcons)
        {
            item.UpdateIcon(tier);
        }

        RankingRange.text = tier.GetRanksString();

        foreach (GameReward reward in tier.GameRewards)
        {
            string text = Utilities.FormatCurrency(reward.DataInt);
            // A soft currency reward with a positive amount is shown. Currency
            // and token rewards of zero stay hidden.
            if(reward.DataInt > 0 && reward.Type == RewardType.SoftCurrency)
            {
                SetText(SoftCurrency, text);
                SetActive(SoftCurrency.gameObject, true);
            }
            if (reward.DataInt > 0 && reward.Type == RewardType.HardCurrency)
            {
                SetText(HardCurrency, text);
                SetActive(HardCurrency.gameObject, true);
            }
            if (reward.DataInt > 0 && reward.Type == RewardType.Tokens)
            {
                SetText(Tokens, text);
                SetActive(Tokens.gameObject, true);
            }
            // Perks shows no amount; any perk or perk pack reward turns it on whatever DataInt
            // holds.
            if (reward.Type == RewardType.Perk || reward.Type == RewardType.PerkPack)
            {
                SetActive(Perks, true);
            }
            if (reward.Type == RewardType.ShipSkins)
            {
                // When no skin is found the skin icon stays hidden from the reset above.
                Skin skinReward = SkinRewardUtilities.GetSkinReward(reward);
                if(skinReward != null)
                {
                    SetActive(SkinIcon.gameObject, true);
                    SkinIcon.Populate(skinReward);
                    SkinRewards.Add(SkinIcon);
                }
            }
        }
    }

    public void UnloadResources()
    {
        foreach(UISkinReward reward in SkinRewards)
        {
            reward.UnloadResources();
        }
    }

	// Utils
	///////////////////////////////////////////////////////
	private void SetActive(GameObject obj, bool active)
	{
		if (obj != null) 
		{
			obj.SetActive(active);
		}
	}
	
	/// <summary>
	/// Writes the same text to every Text under the object, inactive ones included.
	/// </summary>
	private void SetText(GameObject obj, string _text)
	{
		if (obj != null) 
		{
			// Set label text
			Text[] labels = obj.GetComponentsInChildren<Text>(true);
			foreach(Text label in labels)
			{
				label.text = _text;
			}
		}
	}
	
	private void SetText(Text obj, string _text)
	{
		if (obj != null) 
		{
			obj.text = _text;
		}
	}
}
