/*
 * The inbox screen returns to the garage and keeps its native ad slot current. Native ads are
 * filled when the screen is enabled and again whenever an ad campaign becomes ready or expires. A
 * child button-group reselector decides which inbox entry gets focus.
 */
using UnityEngine;

public class InboxScreen : UIScreen 
{
	protected override void Awake()
	{
		base.Awake();
		InitialiseButtonSFX();
	}

	public void _OnButtonClick_TransitionBack()
	{
		HangarController.Instance.EnterHangar();
		// The hangar is entered before the backward transition starts, and the reselector's
		// selection is reset only after the transition has been requested.
		UIController.Transitioner.Transition(UITransitioner.TransitionType.Backward, this, UIController.GarageScreen);

		ButtonGroupReselector buttonGroupReselector = GetComponentInChildren<ButtonGroupReselector>();
		if(buttonGroupReselector != null){
			buttonGroupReselector.ResetSelected();
		}
	}

	protected override void OnEnable()
	{
		UpdateNativeAds();
		// These subscriptions are paired with the removals in OnDisable, so a hidden inbox does
		// not repopulate ads.
		NativeAdManager.CampaignReady += UpdateNativeAds;
		NativeAdManager.CampaignExpired += UpdateNativeAds;

		// Falls back to the default selection only when the reselector has no valid child to
		// restore.
		if(!GetComponentInChildren<ButtonGroupReselector>().ValidChild){
			SelectDefaultObject();
		}
	}

	public override void OnTransitionInFinished()
	{
		base.OnTransitionInFinished();
		ButtonGroupReselector buttonGroupReselector = GetComponentInChildren<ButtonGroupReselector>();
		if(buttonGroupReselector != null){
			buttonGroupReselector.ReselectNextMessage();
		}
	}

	public void OnDisable()
	{
		NativeAdManager.CampaignReady -= UpdateNativeAds;
		NativeAdManager.CampaignExpired -= UpdateNativeAds;
	}

	private void UpdateNativeAds()
	{
		UINativeAdPopulator nativeAds = GetComponent<UINativeAdPopulator>();
		if(nativeAds != null){
			nativeAds.Populate(NativeAdLocation.Inbox);
		}
	}
}
