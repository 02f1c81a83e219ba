/*
 * Shows the hard-to-soft conversion offer from remote config and carries it out on click. OnEnable
 * recomputes the labels each time the button is shown. A click converts only if PurchaseManager
 * says the player can afford it, then shows the gain and cost in the garage display, plays a sound
 * and saves the profile; otherwise it plays the can't-afford sound.
 */
using MelriLor.Core;
using Profile;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Behavior for the currency conversion button which displays the conversion rates available in the remote config settings.
/// </summary>
public class UICurrencyConvertButton : MonoBehaviour
{
	public Text HardText;
	public Text SoftText;

    private string HardValue { get { return HardText.text; } set { HardText.text = value; } }
    private string SoftValue { get { return SoftText.text; } set { SoftText.text = value; } }
    
	void OnEnable()
	{
		int hardQuantity = RemoteConfigManager.Instance.Settings.HardConversionQuantity;
        // For example, a quantity of 10 and a rate of 50 shows 10 and 500.
        int softValue = hardQuantity * RemoteConfigManager.Instance.Settings.SoftValueComparedToHard;

        HardValue = hardQuantity.FormatCurrency();
		SoftValue = softValue.FormatCurrency();
	}

    /// <summary>
    /// Triggered by a button.
    /// </summary>
    public void _OnButtonClick_Convert()
    {
        int hardQuantity = RemoteConfigManager.Instance.Settings.HardConversionQuantity;
        if (PurchaseManager.Instance.CanAffordHardToSoftConversion(hardQuantity))
        {
            PurchaseManager.Instance.ConvertHardToSoft(hardQuantity);
            // Read after the conversion, and this value, not the label's, is what the reward
            // display shows.
            int conversion = PurchaseManager.Instance.GetConvertedHardToSoftValue(hardQuantity);

            // The hard cost is negated so the display shows it as spent.
            List<GameReward> rewards = new List<GameReward>
            {
                new GameReward(RewardType.SoftCurrency,conversion),
                new GameReward(RewardType.HardCurrency, -hardQuantity)
            };
            UIController.Instance.HUD.GarageCurrencyDisplay.ActivateRewards(rewards);

            Singleton<AudioManager>.Instance.PlaySFX(Singleton<FRAudioLibrary>.Instance.CurrencyConvertButton);
            PlayerProfile.Save();
        }
        else
        {
            Singleton<AudioManager>.Instance.PlayManagedSFX(Singleton<FRAudioLibrary>.Instance.CantAfford,false);

        }
    }
}
