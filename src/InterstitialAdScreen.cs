/*
 * Shows at most one interstitial ad or upsell popup each time the player comes back from a game,
 * then returns to the garage.
 */
using UnityEngine;
using MelriLor.Core;

public class InterstitialAdScreen : UIScreen {
	/// <summary>
	/// Game count seen at the last showing. It starts at 0, so nothing is shown before the first
	/// game.
	/// </summary>
	int m_gameCount;
	protected override void OnEnable()
	{
		base.OnEnable();
		AdvertisingManager.InterstitialAdvertFinishedEvent += OnInterstitialAdvertFinished;
	}

	protected void OnDisable()
	{
		AdvertisingManager.InterstitialAdvertFinishedEvent -= OnInterstitialAdvertFinished;
	}

	public override void OnTransitionInFinished ()
	{
		base.OnTransitionInFinished ();

		// If no game has been played since the last time, then don't show anything.
		if(m_gameCount == Profile.PlayerProfile.GameStatistics.GameCount) {
			return;
		}

		AdvertisingManager adManager = Singleton<AdvertisingManager>.Instance;
		switch(adManager.GetAdType()) {
		case AdvertisingManager.AdType.InterstitialAd:
			// If the interstitial cannot be shown, the screen returns to the garage at once.
			// Otherwise it leaves when the ad-finished event calls Exit.
			if(!adManager.ShowInterstitial()) {
				Exit ();
			}
			break;
		case AdvertisingManager.AdType.RateGameUpsell:
			// Upsell cases open a popup and stay on this screen; only the interstitial and default
			// paths exit here.
			Singleton<PopupManager>.Instance.OpenPopup<RateGamePopup>(false);
			break;
		case AdvertisingManager.AdType.FacebookUpsell:
			PopupManager.Instance.OpenPopup<FBUpsellPopup>(false);
			break;
		case AdvertisingManager.AdType.OneTimeOfferUpsell:
			PopupManager.Instance.OpenPopup<OneTimeOfferUpsellPopup>(false);
			break;
		case AdvertisingManager.AdType.PushNotificationUpsell:
			PopupManager.Instance.OpenPopup<PushNotificationUpsellPopup>(false);
			break;
		case AdvertisingManager.AdType.SaleUpsell:
			PopupManager.Instance.OpenPopup<SaleUpsellPopup>(false);
			break;
		case AdvertisingManager.AdType.SaleGiftUpsell:
			PopupManager.Instance.OpenPopup<SaleGiftUpsellPopup>(false);
			break;
		case AdvertisingManager.AdType.ReplayKitUpsell:
			PopupManager.Instance.OpenPopup<ReplayKitUpsellPopup>(false);
			break;
		case AdvertisingManager.AdType.AcceleratorUpsell:
			PopupManager.Instance.OpenPopup<AcceleratorPackUpsellPopup>(false);
			break;
		case AdvertisingManager.AdType.IOSUpsell:
			PopupManager.Instance.OpenPopup<IOSUpsellPopup>(false);
			break;
		default:
			Exit ();
			break;
		}
		
		// Recorded after any branch, so the same game count never triggers a second ad.
		m_gameCount = Profile.PlayerProfile.GameStatistics.GameCount;
	}

	void OnInterstitialAdvertFinished()
	{
		Exit();
	}

	void Exit()
	{
		UIController.Transitioner.Transition(UITransitioner.TransitionType.Immediate, this, UIController.GarageScreen);
	}
}
