/*
 * Shows the daily missions and grants the loyalty reward once a day's missions are complete.
 * Initialise is called on Awake, when the transition in finishes, and on a day reset while the
 * screen is visible.
 */
using System.Collections.Generic;
using UnityEngine;
using Profile;
using MelriLor.Core;

public class MissionScreen : UIScreen
{
	public UIDailyMissionGroup MissionGroup;
	public UILoyaltyRewardPopulator LoyaltyPopulator;
	
	protected override void Awake()
	{
		base.Awake();
		InitialiseButtonSFX();
		// Subscribed for the whole object lifetime and removed in OnDestroy, not on disable.
		GameEventManager.Instance.DayResetEvent += OnDayReset;
		Initialise(true);
	}
	
	protected override void OnEnable()
	{
		if(!GetComponentInChildren<ButtonGroupReselector>().ValidChild){
			SelectDefaultObject();
		}
	}

	private void OnDayReset() {
		// A reset while hidden is handled by the next OnTransitionInFinished.
		if(gameObject.activeInHierarchy) {
			Initialise(false);
		}
	}

	private void OnDestroy() {
		GameEventManager.Instance.DayResetEvent -= OnDayReset;
	}
	
	public override void OnTransitionInFinished()
	{
		base.OnTransitionInFinished();
		Initialise(false);
	}

	/// <summary>
	/// The Awake pass only builds the mission group, refreshes the loyalty populator and resets
	/// push notifications. Later passes also grant the reward and roll over the day.
	/// </summary>
	private void Initialise(bool isAwake = false) {
		if(MissionGroup != null) {
			MissionGroup.Initialise(false);
		}

		if(!isAwake) {
			// The reward is granted before the rollover because OpenLoyaltyReward checks
			// IsResetQueued and the finished day's flags.
			OpenLoyaltyReward();

			if(DailyMissionManager.Instance.IsResetQueued) {
				DailyMissionManager.Instance.RolloverToNextDay();

				if(MissionGroup != null) {
					// Rebuilt after the rollover so the new day's missions are shown.
					MissionGroup.Initialise(false);
				}
			}
		}

		if(LoyaltyPopulator != null) {
			LoyaltyPopulator.OnDayReset();
		}

		FRPushNotificationManager.Instance.Reset ();
	}
	
	public void TransitionBack()
	{
		UIController.Instance.SetPreviousSelection(null);
		HangarController.Instance.EnterHangar();
		UIController.Transitioner.Transition(UITransitioner.TransitionType.Backward, this, UIController.GarageScreen);
	}
	
	public void TransitionForward()
	{
		UIController.Instance.SetPreviousSelection(null);
		HangarController.Instance.EnterSkins();
		UIController.Transitioner.Transition(UITransitioner.TransitionType.Forward, this, UIController.SkinsScreen);
	}

	private void OpenLoyaltyReward() {
		DailyMissionManager mgr = DailyMissionManager.Instance;
		DailyMissionRewardsManager rewardsMgr = Singleton<DailyMissionRewardsManager>.Instance;
		// The reward needs completed and uncollected missions, plus either every mission collected
		// or a pending day reset.
		if(mgr.HasCompletedDailyMissions && !mgr.HasCollectedDailyReward) {
			if(mgr.IsAllMissionsCollected ||
			   DailyMissionManager.Instance.IsResetQueued) {
				// Open
				PopupManager.Instance.OpenPopup<UIDailyMissionRewardPopUp>(false);

				UIDailyMissionRewardPopUp popup = PopupManager.Instance.GetPopup<UIDailyMissionRewardPopUp>();

				GameReward reward = rewardsMgr.GetLoyaltyGameReward(mgr.RewardIndex);
				List<GameReward> rewards = rewardsMgr.PopulateRewards(reward);
				
				// Marked as collected before the rewards are given, and the same reward list is
				// both awarded and shown in the popup.
				DailyMissionManager.Instance.HasCollectedDailyReward = true;
				DailyMissionManager.Instance.AwardedSkin = null;
				DailyMissionManager.Instance.Rewards.CollectRewards(null, rewards, true);
				popup.Populate(null, rewards, true);
				
				Singleton<AudioManager>.Instance.PlayManagedSFX(Singleton<FRAudioLibrary>.Instance.MissionsComplete, false);
			}
		}
	}
}
