/*
 * The main menu screen: it shows the player's leaderboard rank and next reward tier, the ReplayKit
 * toggle and native ads, and routes buttons to other screens. OnEnable refreshes that UI and
 * subscribes to leaderboard, alias, reward-tier and ad events, which OnDisable removes. Once the
 * screen has transitioned in, it handles a cloud save conflict, a pending Facebook sign-in or an
 * expired leaderboard, then syncs the cloud save if no conflict remains. Update hides a stuck
 * loading wheel after a timeout and quits on Escape.
 */
using UnityEngine;
using UnityEngine.UI;

using FRPCubed.Models;
using MelriLor.Core;
using MelriLor.Analytics;
using MelriLor.FenbeLio;
using MelriLor.FenbeLio.Services;
using MelriLor.Social;

public class GarageScreen : UIScreen 
{
	public GameObject PlayerEntry = null;
	public GameObject NextTierInfo = null;
	public GameObject LoadingWheel = null;
	public UnityEngine.UI.Button TierInfo = null;
	public UIRankIcon NextRankIcon = null;
	public GameObject ReplayKitButton = null;

	/// <summary>
	/// Restarted by each UpdateLeaderboardInfoUI call; Update gives up on the loading wheel 10
	/// seconds later.
	/// </summary>
	private Timeout m_refreshTimeout;
	private const float GarageLeaderboardRefreshTimeout = 10.0f;
	
	protected override void Awake()
	{
		base.Awake();
		
		m_refreshTimeout = new Timeout();
		InitialiseButtonSFX();
	}
    
    /// <summary>
    /// Hooks up the store popup's events once per screen object, if the popup manager has that
    /// popup.
    /// </summary>
    private void Start()
    {
        StorePopup storePopup = Singleton<PopupManager>.Instance.GetPopup<StorePopup>();
        if (storePopup != null) 
        {
            storePopup.HookupEvents();            
        }        
    }
	    
	/// <summary>
	/// Each subscription here has a matching removal in OnDisable, so handlers do not pile up
	/// across enable cycles. The reward-tier event reuses the leaderboard handler.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();

		UpdateLeaderboardInfoUI();

		UpdateReplayKitUI();
		
		UpdateNativeAds();

		if (Singleton<FenbeLioMessageReceiver>.Instance.ShouldRefreshMessages()) 
		{
			Singleton<FenbeLioMessageReceiver>.Instance.RefreshMessages();
		}
		
		UserAlias.UserAliasChangedEvent += OnAliasChanged;
		LeaderboardManager.LeaderboardUpdatedEvent += OnLeaderboardUpdated;
		LeaderboardManager.LeaderboardExpiredEvent += OnLeaderboardExpired;
		RewardTierManager.RewardTiersUpdatedEvent += OnLeaderboardUpdated;

		NativeAdManager.CampaignReady += this.UpdateNativeAds;           
		NativeAdManager.CampaignExpired += this.UpdateNativeAds;           
	}
	
	public void OnDisable()
	{
		UserAlias.UserAliasChangedEvent -= OnAliasChanged;
		LeaderboardManager.LeaderboardUpdatedEvent -= OnLeaderboardUpdated;
		LeaderboardManager.LeaderboardExpiredEvent -= OnLeaderboardExpired;
		RewardTierManager.RewardTiersUpdatedEvent -= OnLeaderboardUpdated;

		NativeAdManager.CampaignReady -= this.UpdateNativeAds;           
		NativeAdManager.CampaignExpired -= this.UpdateNativeAds;           
	}
		
	/// <summary>
	/// PlayCustomAnimation picks the enter animation or the idle pose, played from frame zero. It
	/// is reset to true afterwards, so turning it off only affects the next transition in.
	/// </summary>
	public override void OnBeginTransitionIn()
	{
		base.OnBeginTransitionIn();
		
		// Get rid of glitch, for animation where it skips back to sky screen in garage		
		if (PlayCustomAnimation)
		{
			GetComponent<Animator>().Play("GarageScreen_enter", 0, 0);
		}
		else
		{
			GetComponent<Animator>().Play("GarageScreen_idle", 0, 0);			
		}

		PlayCustomAnimation = true;
	}
	
	// When garage/ sky screen transition is done, then checkfor conflict pop..
	public override void OnTransitionInFinished()
	{
		base.OnTransitionInFinished();

		// A conflict is held back while the new-user flow is at name entry. The Facebook branch
		// below still shows it if LaunchFacebookLogin is set; otherwise the code falls through to
		// the leaderboard-expiry check.
		bool isNUFInProgress = Singleton<NUFManager>.Instance.State == NUFManager.NUFState.NameEntry;

        if (Singleton<CloudSaveManager>.Instance.HasConflict && !isNUFInProgress)
		{
			Singleton<CloudSaveManager>.Instance.ShowConflictPopup();
		}
        else if (Profile.PlayerProfile.GameSettings.LaunchFacebookLogin) 
        {
            // If conflict and facebook flow, we want to show the conflict popup... if they choose facebook profile, 
            // then we will be brought into the facebook auth flow, else we carry on within existing identity
            if (Singleton<CloudSaveManager>.Instance.HasConflict) 
            {
                Singleton<CloudSaveManager>.Instance.ShowConflictPopup();
            }
            else 
            {
                // The flag is cleared before signing in, so later transitions into the garage do
                // not start the sign-in again.
                Profile.PlayerProfile.GameSettings.LaunchFacebookLogin = false;
                Singleton<FRPCubedManager>.Instance.SignInWithFacebook();
            }
        }
		else if (Singleton<LeaderboardManager>.Instance.ShouldShowLeaderboardExpiredPopup) 
		{
			Singleton<LeaderboardManager>.Instance.ShowLeaderboardExpiredPopup();
		}

        // Sync is skipped while a conflict is pending, and also when the service is not
        // registered.
        if(!Singleton<CloudSaveManager>.Instance.HasConflict)
        {
            CloudSaveService cloudSaveService = CoreObjectManager.ServiceManager.GetService<CloudSaveService>();
            if (cloudSaveService != null)
            {
        		cloudSaveService.Synchronise ();
			}		
		}
	}

	private void OnLeaderboardUpdated()
	{
        UpdateLeaderboardInfoUI();
    }
    
	public void OnLeaderboardExpired ()
	{
		if (Singleton<LeaderboardManager>.Instance.ShouldShowLeaderboardExpiredPopup) 
		{
			Singleton<LeaderboardManager>.Instance.ShowLeaderboardExpiredPopup();	
		}
	}

	private void OnAliasChanged()
	{
		UpdateLeaderboardInfoUI(true);
	}
	
	protected override void Update()
	{
		base.Update();
		
		// When the wheel has stayed up past the timeout it is hidden. If the leaderboard still has
		// no data, the tier info shows a localized refresh-failed message.
		if (LoadingWheel != null && LoadingWheel.activeInHierarchy && m_refreshTimeout.HasExpired())
		{
			LeaderboardUIHelper.ShowLeaderboardLoadingWheel(LoadingWheel, false);	
			
			if (!Singleton<LeaderboardManager>.Instance.HasLeaderboardData)
			{
				LeaderboardUIHelper.ChangeNextTierInfoText(NextTierInfo, UILocalise.GetLocalizedString("ID_LB_REFRESH_FAILED"));

                if (NextTierInfo != null)
		        {                
                    NextTierInfo.gameObject.SetActive(true);
                }
			}
		}

        // Allow back button to be used on garage to quit the application
        if (!UIController.Instance.Transitioner.IsTransitioning
            && !Singleton<PopupManager>.Instance.IsTransitioning
            && Input.GetKey (KeyCode.Escape))
        {
			Application.Quit();
		}
	}

	/// <summary>
	/// The first matching case decides what shows. Auth required, no valid leaderboard or an
	/// expired one show only tier info. A refresh in progress shows only the loading wheel. A
	/// player on the current board sees rank, tier info and tier button; otherwise tier info and
	/// button appear without the rank. The refresh timeout restarts at the end.
	/// </summary>
	public void UpdateLeaderboardInfoUI(bool forceNameRefresh = false)
	{
		bool showLoadingWheel = false;
		bool showPlayerRank = true;
		bool showTierInfo = true;
		bool showTierButton = true;
		if (NetworkState.CurrentState == NetworkState.Status.AuthRequired) 
		{
			showPlayerRank = false;
			showTierInfo = true;
			showTierButton = false;
		}
		else if (!Singleton<LeaderboardManager>.Instance.HasValidLeaderboard)
		{
			showPlayerRank = false;
			showTierInfo = true;
			showTierButton = false;
		}
		else if (Singleton<LeaderboardManager>.Instance.HasLeaderboardExpired)
		{
			showPlayerRank = false;
			showTierInfo = true;
			showTierButton = false;
		}
		else if (Singleton<LeaderboardManager>.Instance.IsLeaderboardRefreshing)
		{
			showLoadingWheel = true;
			showPlayerRank = false;
			showTierInfo = false;
			showTierButton = false;
		}
		else if (Singleton<LeaderboardManager>.Instance.IsPlayerOnCurrentLeaderboard)
		{
			showPlayerRank = true;
			showTierInfo = true;
			showTierButton = true;
		}
		else
		{
			showPlayerRank = false;
			showTierInfo = true;
			showTierButton = true;
		}

		LeaderboardUIHelper.ShowLeaderboardLoadingWheel(LoadingWheel, showLoadingWheel);	
		
		LeaderboardManager leaderboardManager = Singleton<LeaderboardManager>.Instance;
		
		// PlayerEntry must carry a UILeaderBoardEntry. Rank, alias and score are filled only when
		// the rank is shown.
		UILeaderBoardEntry playerEntry = PlayerEntry.GetComponent<UILeaderBoardEntry>();
		playerEntry.Show(showPlayerRank);
		if (showPlayerRank)
		{
			playerEntry.UpdateInfo(leaderboardManager.PlayersRank, Profile.PlayerProfile.FenbeLio.Alias, leaderboardManager.PlayersScore);
		}
		
		if (showTierInfo)
		{
			// Tier info content is refreshed only when it will be visible; its visibility is set
			// below in both cases.
			LeaderboardUIHelper.UpdateNextTierInfo(NextTierInfo, NextRankIcon);
		}

		if (NextTierInfo != null)
		{                
			NextTierInfo.gameObject.SetActive(showTierInfo);
		}

		if (TierInfo != null)
		{                
			TierInfo.gameObject.SetActive(showTierButton);
		}
		
		m_refreshTimeout.SaveTime ();
		m_refreshTimeout.SetTimeout(GarageLeaderboardRefreshTimeout);		
	}

	/// <summary>
	/// On TV devices the button is left untouched. Otherwise it shows only when ReplayKit is
	/// available, and its toggle then mirrors whether recording is enabled.
	/// </summary>
	private void UpdateReplayKitUI()
	{
		if (TVDetector.IsTV) 
		{
			return;
		}


		if (ReplayKitButton != null)
		{
			bool replayKitAvailable = Singleton<ScreenRecorder>.Instance.ReplayKitAvailable();
			ReplayKitButton.SetActive(replayKitAvailable);
			
			if (replayKitAvailable) 
			{
				ReplayKitButton.GetComponent<Toggle>().isOn = Singleton<ScreenRecorder>.Instance.ReplayKitEnabled();
			}
		}
	}

    /// <summary>
    /// Fills the garage native ad slot when the screen has a populator. It also runs when an ad
    /// campaign becomes ready or expires.
    /// </summary>
    private void UpdateNativeAds()
    {
        UINativeAdPopulator populator = GetComponent<UINativeAdPopulator>();
        if (populator != null) 
        {
            populator.Populate(NativeAdLocation.Garage);
        }
    }

	public void _TransitionToNext()
	{
        TransititionToMissions();
	}

    /// <summary>
    /// Each forward transition from the garage clears the previous selection, moves the hangar to
    /// the matching view, enables the input shield, and transitions with this screen as the
    /// previous page.
    /// </summary>
    void TransititionToMissions()
    {
        UIController.Instance.SetPreviousSelection(null);
        HangarController.Instance.EnterPowerUps();
        InputShield.Instance.Enable();
        UIController.Transitioner.Transition(UITransitioner.TransitionType.Forward, this, UIController.MissionScreen);
    }

	public void _TransitionToSettings()
	{
		UIController.Instance.SetPreviousSelection(null);
		HangarController.Instance.EnterSettings ();
        InputShield.Instance.Enable();
        UIController.Transitioner.Transition(UITransitioner.TransitionType.Forward, this, UIController.SettingsScreen);
	}

	public void _TransitionToInbox()
	{
		UIController.Instance.SetPreviousSelection(null);
		HangarController.Instance.EnterInbox();
        InputShield.Instance.Enable();
        UIController.Transitioner.Transition(UITransitioner.TransitionType.Forward, this, UIController.InboxScreen);
	}

	/// <summary>
	/// Opens achievements through the achievements manager, with no hangar change or screen
	/// transition.
	/// </summary>
	public void _TransitionToAchievements()
	{
		UIController.Instance.SetPreviousSelection(null);
		Singleton<AchievementsManager>.Instance.ShowAchievementsUI();
	}

	public void _TransitionToSkins()
	{
		UIController.Instance.SetPreviousSelection(null);
		HangarController.Instance.EnterSkins();
		InputShield.Instance.Enable();
		UIController.Transitioner.Transition(UITransitioner.TransitionType.Forward, this, UIController.SkinsScreen);
	}

	/// <summary>
	/// Blocked by an online-required error when auth is needed, or by the expired popup when the
	/// leaderboard has expired; in both cases the hangar is left unchanged.
	/// </summary>
	public void _TransitionToLeaderboard()
	{
        UIController.Instance.SetPreviousSelection(null);

        if (NetworkState.CurrentState == NetworkState.Status.AuthRequired)
		{
			Singleton<PopupManager>.Instance.ShowError(FenbeLioErrorType.OnlineRequired, null);
			return;
		}
		
		if (Singleton<LeaderboardManager>.Instance.HasLeaderboardExpired)
		{
			Singleton<PopupManager>.Instance.OpenPopup<UILeaderboardExpiredPopup>(false);
			return;
		}

		HangarController.Instance.EnterLeaderboard();
        InputShield.Instance.Enable();
        UIController.Transitioner.Transition(UITransitioner.TransitionType.Forward, this, UIController.LeaderBoardScreen);
	}
	
	/// <summary>
	/// Uses the same auth check as the leaderboard button but no expiry check, and opens the prize
	/// tier screen through the hangar's leaderboard view.
	/// </summary>
	public void _TransitionToLeaderboardTiers()
	{
		UIController.Instance.SetPreviousSelection(null);
		if (NetworkState.CurrentState == NetworkState.Status.AuthRequired)
		{
			Singleton<PopupManager>.Instance.ShowError(FenbeLioErrorType.OnlineRequired, null);
			return;
		}
		
		HangarController.Instance.EnterLeaderboard();
        InputShield.Instance.Enable();
        UIController.Transitioner.Transition(UITransitioner.TransitionType.Forward, this, UIController.PrizeTierScreen);
	}

	/// <summary>
	/// Once the upsell has been accepted, the toggle value goes straight to the screen recorder.
	/// Before that, switching on opens the upsell popup and refreshes the button, which resets the
	/// toggle to the recorder's current state. Switching off does nothing.
	/// </summary>
	public void _OnToggle_ToggleReplayRecordingEnabled(bool enabled) 
	{	
		if (Profile.PlayerProfile.GameSettings.ReplayKitUpsellAccepted) 
		{
			Singleton<ScreenRecorder>.Instance.ToggleRecordingEnabled(enabled);
		} 
		else if (enabled) 
		{
			Singleton<PopupManager>.Instance.OpenPopup<ReplayKitUpsellPopup>(false);
			this.UpdateReplayKitUI();
		}
	}

	/// <summary>
	/// Ad taps only clear the previous UI selection here.
	/// </summary>
	public void _OnAdPressed()
	{
		UIController.Instance.SetPreviousSelection(null);
	}
}
