/*
 * Runs the post-run popup that compares this run's distance with the best distance and offers a
 * retry, either bought with currency or earned by a rewarded video. Each enable runs Initialise,
 * which locks the buttons and calls ChooseTab to pick a result tab, record high-score stats and
 * start the count-up animation. When the count finishes, a timer is armed, and Update unlocks the
 * buttons once it runs out. StartRetry flags a retry and closes the popup, and
 * OnTransitionOutFinished then either restarts the run or moves on to the results screen.
 */
using System;
using System.Collections;
using I2.Loc;
using MelriLor.Core;
using Profile;
using UnityEngine;
using UnityEngine.UI;

// <summary>
// Gives the player the ability to retry a run for a cost of softy, or hardy currency. Also gives distance travelled, high score, and distance based encouragement.
// </summary>
public class RetryScreen : UIPopup
{
	/// <summary>
	/// A single price drives both currency icons and the purchase made by the restart button, so
	/// they always show and charge the same amount.
	/// </summary>
	[SerializeField] private PowerUpData.PowerUpUpgradeCost m_retryPrice = default;

	[Header("Labels")]
	[SerializeField] private Text m_distanceTravelledText = null;
	/// <summary>
	/// The setter writes every label, but the getter reads only element 0, so the array needs at
	/// least one entry.
	/// </summary>
	[SerializeField] private Text[] m_bestDistanceTexts = null;
	[SerializeField] private Text[] m_fromZoneText = null;
	[SerializeField] private Text m_previousBestText = null;

	[Header("Localisation")]
	public string FromZoneKey       = string.Empty;
	public string PreviousBestKey   = string.Empty;
	public string BestKey           = string.Empty;

	[Header("Other")]
	[SerializeField] private CurrencyIcon m_currenyIcon = null;
	[SerializeField] private CurrencyIcon m_currenyIconTV = null;
	[SerializeField] private Button m_retryButton = null;
	[SerializeField] private Button m_watchVideoButton = null;
	[SerializeField] private Button m_retryButtonTV = null;
	[SerializeField] private Button m_noThanksButtonTV = null;
	[SerializeField] private Button m_backButton = null;
	[SerializeField] private Slider m_distanceSlider = null;
	[SerializeField] private Animator m_animator = null;
	[SerializeField] private GameObject m_particleEffect = null;
	/// <summary>
	/// If the best distance minus this run's distance is below this value, the "so close" tab (2)
	/// is chosen; otherwise the "away" tab (1) is chosen.
	/// </summary>
	[SerializeField] private int m_soCloseDistance = 10000;

	private string BestDistance
	{
		get
		{
			return m_bestDistanceTexts[0].text;
		}
		set
		{
			foreach(var bestDistanceText in m_bestDistanceTexts)
			{
				bestDistanceText.text = value;
			}
		}
	}

	private string DistanceTravelled
	{
		get
		{
			return m_distanceTravelledText.text;
		}
		set
		{
			m_distanceTravelledText.text = value;
			m_distanceTravelledText.text = value;
		}
	}

	/// <summary>
	/// Read by OnTransitionOutFinished to decide between restarting the run and going to the
	/// results screen.
	/// </summary>
	private bool m_activateRetry = false;
	/// <summary>
	/// Set by OnPurchaseComplete. On the next Initialise it makes ChooseTab snap to the final
	/// frame, skip writing stats, and arm the button timer straight away.
	/// </summary>
	private bool m_isComingFromStore = false;
	/// <summary>
	/// Unity calls OnEnable before Start, so the first Initialise happens in Start and every later
	/// one in OnEnable.
	/// </summary>
	private bool m_hasStarted = false;
	/// <summary>
	/// Set by ChooseTab and read by OnCountingFinished to decide whether the particle effect is
	/// shown.
	/// </summary>
	private bool m_beatHighscore = false;
    /// <summary>
    /// Gates the counting sound in OnCountingChanged. The button handlers clear it so the sound
    /// does not restart after the player acts.
    /// </summary>
    private bool m_playSound = false;


    /// <summary>
    /// Stops OnVideoStateChanged being added more than once across repeated enables.
    /// </summary>
    private bool m_videoEventHooked = false;

	private float TimeUntilButtonsEnabled = 1;
	/// <summary>
	/// Counts down in Update. The buttons unlock when it drops below zero.
	/// </summary>
	private float m_enableButtonsTimer = 0;

	private IEnumerator m_watchVideoCoroutine = null;

	private void Start()
	{
		InitialiseButtonSFX();

		if (m_currenyIcon != null)
		{
			m_currenyIcon.SetState(m_retryPrice.Type, m_retryPrice.CostAmount);
		}

		if (m_currenyIconTV != null)
		{
			m_currenyIconTV.SetState(m_retryPrice.Type, m_retryPrice.CostAmount);
		}

		if(m_hasStarted == false)
		{
			Initialise();
		}

		// This subscription lasts from Start to OnDestroy, so a video reward still triggers a
		// retry while the popup is disabled. Video availability, by contrast, is only tracked
		// between Initialise and OnDisable.
		AdvertisingManager.ReviveVideoRewardEvent += OnReviveVideoRewardEvent;
	}

	void OnDestroy()
	{
		AdvertisingManager.ReviveVideoRewardEvent -= OnReviveVideoRewardEvent;

		if (m_watchVideoCoroutine != null)
		{
			StopCoroutine(m_watchVideoCoroutine);
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		if(m_hasStarted)
		{
			Initialise();
		}
	}

	public override void OnBeginTransitionOut()
	{
		base.OnBeginTransitionOut();

		// Stops the counting loop in case the popup closes before OnCountingFinished runs.
		Singleton<AudioManager>.Instance.StopManagedSFX(Singleton<FRAudioLibrary>.Instance.DistanceCounting);
	}

	/// <summary>
	/// ChooseTab reads m_isComingFromStore, so it has to run before that flag is cleared further
	/// down.
	/// </summary>
	private void Initialise()
	{
		m_activateRetry = false;

		SetZoneReached();
		ChooseTab();
		HookUpWatchVideoEvent();
		m_watchVideoButton.interactable = false;
		m_retryButton.interactable = false;
		m_backButton.interactable = false;

		m_retryButtonTV.interactable = false;
		m_noThanksButtonTV.interactable = false;

		// Returning from the store has no count-up, so the timer starts now; otherwise
		// OnCountingFinished starts it.
		if(m_isComingFromStore)
		{
			m_enableButtonsTimer = TimeUntilButtonsEnabled;
		}

		m_isComingFromStore = false;

		m_particleEffect.gameObject.SetActive(false);

		m_hasStarted = true;
	}

	public void OnDisable()
	{
		UnHookWatchVideoEvent();
	}

	private void HookUpWatchVideoEvent()
	{
		if (m_videoEventHooked == false)
		{
			m_videoEventHooked = true;
			AdvertisingManager.OnVideoAvailabilityChanged += OnVideoStateChanged;
		}
	}

	private void UnHookWatchVideoEvent()
	{
		if (m_videoEventHooked == true)
		{
			m_videoEventHooked = false;
			AdvertisingManager.OnVideoAvailabilityChanged -= OnVideoStateChanged;
		}
	}

	/// <summary>
	/// Example with best 12000 and travelled 5000: 7000 remain, and 7000 &lt; 10000 gives tab 2.
	/// The slider target is 5000/12000 ≈ 0.417, and the run time is Lerp(1, 1.5, 0.417) ≈ 1.21.
	/// </summary>
	private void ChooseTab()
	{
		m_animator.SetBool("Fast", false);

		int bestDistance = Game.Instance.RunStatTracker.GreatestDistance;
		int distanceTravelled = Game.Instance.RunStatTracker.DistanceTravelled;
		int distanceRemaining,difference;
		float sliderInitialValue;

		distanceRemaining = bestDistance - distanceTravelled;
		sliderInitialValue = (float)distanceTravelled / (float)bestDistance;

		BestDistance = Utilities.FormatDistanceWithMeasurement(bestDistance);

		DistanceTravelled = Utilities.FormatDistanceWithMeasurement(0);

		int tab = 0;

		// Offline, or with no best recorded yet, the first-score tab is used and no statistics are
		// written.
		if (NetworkState.CurrentState == NetworkState.Status.Offline || bestDistance == 0) 
		{
			tab = 0;//First score
		}
		else if (distanceTravelled >= bestDistance)
		{		
			tab = 3;//New best

			m_previousBestText.text = UILocalise.GetLocalizedString(PreviousBestKey);

			m_beatHighscore = true;

			// A new best is saved only when online and only on a fresh run end, so reopening after
			// a store visit does not record it again.
			if(m_isComingFromStore == false && NetworkState.CurrentState == NetworkState.Status.Online)
			{
				PlayerProfile.GameStatistics.SetGreatestDistance(distanceTravelled);

				PlayerProfile.GameStatistics.HighScoreSet(true);
			}
		}
		else
		{
			// With travelled 1000 against best 12000, 11000 remain; that is not below 10000, so
			// tab 1 is chosen.
			if(distanceRemaining < m_soCloseDistance)
			{
				tab = 2;//So close
			}
			else
			{
				tab = 1;//#m away
			}	
			m_previousBestText.text = UILocalise.GetLocalizedString(BestKey);

			m_beatHighscore = false;

			if (m_isComingFromStore == false)
			{
				PlayerProfile.GameStatistics.HighScoreSet(false);
			}
		}

		m_animator.SetInteger("ResultType", tab);

		
		// After a store visit the result is already known, so the animator and labels jump
		// straight to their final state.
		if(m_isComingFromStore)
		{
			SnapToFinalAnimationFrame(tab);

			m_distanceSlider.value = sliderInitialValue;
			DistanceTravelled = Utilities.FormatDistanceWithMeasurement(distanceTravelled);
		}
		else
		{
			// Mathf.Lerp clamps its factor to 0–1, so the run time stays between 1 and 1.5, and it
			// reaches 1.5 whenever the distance matches or beats the best.
			float runTime =Mathf.Lerp(1,1.5f,sliderInitialValue);

			m_distanceSlider.value = 0;
			// The slider target is capped at 1, while the label smoother counts to the full
			// distance. Both use the same delay and run time, so they finish together. Only this
			// smoother reports completion.
			SmoothingUtilities.Smoother sliderSmoother = SmoothingUtilities.FloatLerp(this,0,Mathf.Min(1,sliderInitialValue),runTime,this.OnCountingChanged);
			sliderSmoother.Delay = 1;
			sliderSmoother.OnFinished += this.OnCountingFinished;
			sliderSmoother.Play();

			SmoothingUtilities.Smoother smoother = SmoothingUtilities.FloatLerp(this,0,distanceTravelled,runTime,this.OnDistanceChanged);
			smoother.Delay = 1; 
			smoother.Play();


            m_playSound = true;
        }
	}

	/// <summary>
	/// Writes the same localised zone string into every label. A null array is skipped.
	/// </summary>
	private void SetZoneReached()
	{
		int zoneReached = Game.Instance.RunStatTracker.ZoneReached;

		if (m_fromZoneText != null)
		{
			for (int iZone = 0; iZone < m_fromZoneText.Length; iZone++)
			{
				m_fromZoneText[iZone].text = UILocalise.GetLocalizedString(FromZoneKey, zoneReached);
			}
		}
	}

	/// <summary>
	/// Plays the matching state on layer 0 at normalised time 1, which is its last frame. The
	/// default case covers tab 0.
	/// </summary>
	private void SnapToFinalAnimationFrame(int resultType)
	{
		m_animator.SetBool("Fast",true);

		switch(resultType)
		{
		case 1:
			m_animator.Play("retry_ages_away",0,1f);
			break;

		case 2:
			m_animator.Play("retry_so_close",0,1f);
			break;

		case 3:
			m_animator.Play("retry_new_best_intro",0,1f);
			break;

		default:
			m_animator.Play("retry_first_score",0,1f);
			break;
		}
	}
		
	/// <summary>
	/// The sound request is repeated on every tick while m_playSound is set.
	/// </summary>
	private void OnCountingChanged(float newValue)
	{
		m_distanceSlider.value = newValue;

        if (m_playSound)
        {
            Singleton<AudioManager>.Instance.PlayManagedSFX(Singleton<FRAudioLibrary>.Instance.DistanceCounting, true);
        }
    }

	/// <summary>
	/// The float from the smoother is truncated to whole distance units before it is formatted.
	/// </summary>
	private void OnDistanceChanged(float newValue)
	{
		DistanceTravelled = Utilities.FormatDistanceWithMeasurement((int)newValue);
	}

	/// <summary>
	/// Unhooks itself so the smoother does not call back into this screen again, then stops the
	/// counting sound and arms the button timer.
	/// </summary>
	private void OnCountingFinished(SmoothingUtilities.Smoother smoother)
	{
		if(m_beatHighscore)
		{
			m_particleEffect.gameObject.SetActive(true);
		}

		smoother.OnFinished -= this.OnCountingFinished;

		Singleton<AudioManager>.Instance.StopManagedSFX(Singleton<FRAudioLibrary>.Instance.DistanceCounting);

		m_enableButtonsTimer = TimeUntilButtonsEnabled;
	}


	private void EnableButtons()
	{
	    // The video button depends on ad availability at this moment; later changes come through
	    // OnVideoStateChanged.
	    m_watchVideoButton.interactable = Singleton<AdvertisingManager>.Instance.IsVideoAvailable(AdvertisingManager.RevivePlacement);
		m_retryButton.interactable = true;
		m_backButton.interactable = true;

		m_retryButtonTV.interactable = true;
		m_noThanksButtonTV.interactable = true;
	}

	private void StartRetry(bool wasVideo)
	{
		Game.Instance.RunStatTracker.IncrementRetryCounter(wasVideo);
		// Set before closing, because OnTransitionOutFinished reads it when the close transition
		// ends.
		m_activateRetry = true;
		Singleton<PopupManager>.Instance.ClosePopup<RetryScreen>();

		Singleton<AudioManager>.Instance.PlayManagedSFX(Singleton<FRAudioLibrary>.Instance.Continue);
	}

	private void TransitionToNextScreen()
	{
		m_activateRetry = false;
		Singleton<PopupManager>.Instance.ClosePopup<RetryScreen>();
	}

	/// <summary>
	/// While a purchase flow is in progress, the screen neither restarts the run nor advances to
	/// results.
	/// </summary>
	public override void OnTransitionOutFinished ()
	{
		base.OnTransitionOutFinished();

		if(m_activateRetry)
		{
			LevelLoadController.Instance.StartRetry();

			m_isComingFromStore = false;
		}else if(!PurchaseManager.Instance.IsInPurchaseFlow)
		{
			// Advance to results screen if not restart game
		    UIController.Transitioner.Transition(UITransitioner.TransitionType.Immediate, UIController.RunScreen, UIController.ResultsScreen);
		}

        m_playSound = false;
    }

	/// <summary>
	/// On success the retry starts. In every case the screen is marked as coming from the store and
	/// the button timer is rearmed.
	/// </summary>
	private void OnPurchaseComplete(PurchaseManager.Result result)
	{
		if(result == PurchaseManager.Result.Success)
		{
			StartRetry(false);
		}

		m_isComingFromStore = true;

		m_enableButtonsTimer = TimeUntilButtonsEnabled;


	}

	private void Update()
	{
		if(m_enableButtonsTimer > 0)
		{
			m_enableButtonsTimer -= Time.deltaTime;

			if(m_enableButtonsTimer < 0)
			{
				EnableButtons();
			}
		}
	}

	#region Animation Events
	public void _PlayFlashSound()
	{
		Singleton<AudioManager>.Instance.PlayManagedSFX(Singleton<FRAudioLibrary>.Instance.RetryFlash);
	}
	#endregion

	#region Button Callbacks
	public void _OnButtonClick_RestartRun()
	{
		// Payment is handled by PurchaseManager, and the outcome arrives in OnPurchaseComplete.
		PurchaseManager.Instance.PurchaseItem(m_retryPrice.CostAmount, PurchaseManager.CostTypeToCurrency(m_retryPrice.Type), OnPurchaseComplete);

        m_playSound = false;
    }

	public void _OnButtonClick_WatchVideo()
	{
        m_playSound = false;

        // Does nothing if no video is available for the revive placement.
        if (Singleton<AdvertisingManager>.Instance.IsVideoAvailable(AdvertisingManager.RevivePlacement))
		{
			m_watchVideoCoroutine = WatchVideoCoroutine();
			StartCoroutine(m_watchVideoCoroutine);
		}
	}

	/// <summary>
	/// The retry is not started here. It comes from ReviveVideoRewardEvent; this routine only locks
	/// the video button once the ad routine ends.
	/// </summary>
	private IEnumerator WatchVideoCoroutine()
	{
		yield return StartCoroutine (Singleton<AdvertisingManager>.Instance.WatchVideoRoutine(AdvertisingManager.RevivePlacement));

		m_watchVideoButton.interactable = false;
		m_watchVideoCoroutine = null;
	}

	private void OnReviveVideoRewardEvent()
	{
		Log.Debug("RetryScreen | OnReviveVideoRewardEvent");
		StartRetry(true);
	}

	/// <summary>
	/// Ignores the reported state and asks the manager again for the revive placement.
	/// </summary>
	private void OnVideoStateChanged(AdvertisingManager.VideoAvailability videoState)
	{
		bool available = Singleton<AdvertisingManager>.Instance.IsVideoAvailable(AdvertisingManager.RevivePlacement);
		
		Log.Debug("RetryScreen | OnVideoStateChanged | is video available: {0}", available);

		m_watchVideoButton.interactable = available;
	}

	public void _OnButtonClick_TransitionToResults()
	{
		// Stops the counting loop and blocks it from restarting before the cancel sound plays and
		// the popup closes.
		Singleton<AudioManager>.Instance.StopManagedSFX(Singleton<FRAudioLibrary>.Instance.DistanceCounting);
        m_playSound = false;

        Singleton<AudioManager>.Instance.PlayManagedSFX(Singleton<FRAudioLibrary>.Instance.CancelContinue);

        TransitionToNextScreen();
	}
	#endregion
}
