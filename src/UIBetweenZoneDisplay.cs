using UnityEngine;
using UnityEngine.UI;
using MelriLor.Core;
using MelriLor.PCubed;

public class UIBetweenZoneDisplay : MonoBehaviour {
	/// <summary>
	/// Format key that takes the zone number shown to the player, counted from one.
	/// </summary>
	const string BetweenZoneKey = "ID_ZONE_FORMAT";
	public Text ZoneNumber;
	public Text ZoneTitle;
	public Text ZoneSubtitle;
	public Text CurrentDistance;
	public Text BestDistance;

	[SerializeField] Slider m_distanceSlider;
	[SerializeField] Transform m_bestDistanceInfo;
	[SerializeField] Text ShardCounter;

	[SerializeField] bool m_playCountingSound = true;

	private Animator m_animator;
	/// <summary>
	/// Distance at the previous zone; the count starts from here, and it is 0 at the start of a
	/// run.
	/// </summary>
	private int m_previousZoneDistance;
	/// <summary>
	/// Stops the new-best animation firing again at later zones in the same run.
	/// </summary>
	private bool m_newBestPreviouslyReached;
	private bool m_isNewBest;
	private bool m_setNewBestFlagInAnimator;

	private void Awake()
	{
		m_animator = GetComponent<Animator>();
	}

	/// <summary>
	/// can reset a flag bool after each play through.
	/// </summary>
	private void Start()
	{
		GameEventManager.Instance.StateChanged += OnGameStateChanged;
	}

	private void OnDestroy()
	{
		GameEventManager.Instance.StateChanged -= OnGameStateChanged;
	}

	/// <summary>
	/// reset the flag after each run.
	/// </summary>
	/// <param name="state">State.</param>
	private void OnGameStateChanged(Game.GameState state)
	{
		// Reads Game.Instance.State instead of the passed state; both should match when the event
		// fires.
		if (Game.Instance.State == Game.GameState.FreshRun)
		{
			m_animator.SetBool("NewBest", false);
			m_previousZoneDistance = 0;
			m_newBestPreviouslyReached = false;
		}
	}

	/// <summary>
	/// Whether no greatest distance has been recorded yet.
	/// </summary>
	private bool IsFirstPlaythrough()
	{
		// A best of 0 is taken to mean no run has been recorded yet.
		if (Game.Instance.RunStatTracker.GreatestDistance == 0)
		{
			return true;
		}
		return false;
	}

	public void Play(int zoneNumber, string zoneTitle, string zoneSubtitle)
	{	
        int currentDistance = Game.Instance.RunStatTracker.DistanceTravelled;
		int bestDistance = Game.Instance.RunStatTracker.GreatestDistance;

        // No new best on the first run or offline, so a best that may not be synced is not
        // claimed.
        m_isNewBest = !IsFirstPlaythrough() && NetworkState.CurrentState == NetworkState.Status.Online && currentDistance > bestDistance;
		bool setNewBestFlag = m_isNewBest && !m_newBestPreviouslyReached;
		m_setNewBestFlagInAnimator = setNewBestFlag;
		m_animator.SetBool("Play", true);
		// Zones start at 0 and the label starts at 1: zone 0 shows as 1.
		ZoneNumber.SetText(UILocalise.GetLocalizedString(BetweenZoneKey, zoneNumber+1));
		ZoneTitle.SetText(UILocalise.GetLocalizedString(zoneTitle));
		ZoneSubtitle.SetText(zoneSubtitle);
		// Starts at the previous zone's distance, and the count goes up from there.
		CurrentDistance.SetText(m_previousZoneDistance.FormatDistanceWithMeasurement());
		BestDistance.SetText(bestDistance.FormatDistanceWithMeasurement());

		//new code for counting shards...
		PremiumManager premiumGameManager = Singleton<PremiumManager>.Instance;
		// Uses Unity's overloaded bool check, so a destroyed manager counts as missing.
		if (premiumGameManager)
		{
			//check to see if the shard collector feature is on...
			if (premiumGameManager.ShardCollectionEnabled)
			{
				//switch on shard counter...
				ShardCounter.transform.parent.gameObject.SetActive(true);
				int shardsCollected = premiumGameManager.NumberShardsCollectedInSection(zoneNumber);
				int shardsOnTrack = premiumGameManager.NumberOfShardsPerZone;
				
				//refresh the shard count for the between zone display...
				ShardCounter.SetText(shardsCollected + " / " + shardsOnTrack);

			}
			else
			{
				//switch off shard counter...
				ShardCounter.transform.parent.gameObject.SetActive(false);
			}
		}

        // Best info is hidden when there is no best to compare with, or when the new-best
        // animation takes over.
        if (IsFirstPlaythrough() || NetworkState.CurrentState == NetworkState.Status.Offline || setNewBestFlag)
		{
			m_bestDistanceInfo.gameObject.SetActive(false);
		}
		else
		{
			m_bestDistanceInfo.gameObject.SetActive(true);
		}

        AnimateDistanceValuesAndSlider(currentDistance, bestDistance);

		// Saved after animating, so the next zone counts up from here.
		m_previousZoneDistance = currentDistance;
		m_newBestPreviouslyReached = m_isNewBest;
	}

	/// <summary>
	/// using a calculated along the lines of: if the %change is low then we want to have a low or delay value, the using the method with 
	/// the least modification we can count up more quickly.
	/// 
	/// high result = slower animation, low result = quicker...
	/// </summary>
	float calculateAnimateTime (int currentDistance, int bestDistance)
	{
		// With bestDistance 0 this divides by zero, giving NaN or infinity; Lerp clamps infinity
		// to 1.5 and passes NaN through. Example: 500 of 1000 gives 0.5, so 1.25 seconds.
		float percentageComplete =  (float)currentDistance / (float)bestDistance;

		float animateTime = Mathf.Lerp(1f, 1.5f, percentageComplete);

		return animateTime;
	}

	void AnimateDistanceValuesAndSlider(int currentDistance, int bestDistance)
	{
		// Keep the old best distance so it can be animated from later.
		int oldBestDistance = bestDistance;

		// If the current run is a new best, treat it as a new best from here out.
		if (currentDistance > bestDistance)
		{
			// Raised here so the slider tops out at 1 and the best label counts up to the new
			// record.
			bestDistance = currentDistance;
		}

		//calculation based on % change and associated animation time set...
		float animateTime = calculateAnimateTime(currentDistance, bestDistance);

		SmoothingUtilities.Smoother smoother;

		// animate value from previous until current
		// animate slider from 0% until current (%)

		if (!IsFirstPlaythrough() && NetworkState.CurrentState == NetworkState.Status.Online && !m_newBestPreviouslyReached)
		{
			// Slider goes from the last zone's fraction to this one's: 300 to 600 of 1000 gives
			// 0.3 to 0.6.
			smoother = SmoothingUtilities.FloatLerp(this, (float) m_previousZoneDistance / (float)bestDistance, (float) currentDistance / (float)bestDistance, animateTime, OnSliderChanged);
			smoother.Delay = 1.0f;
			smoother.Play();
		}
		else
		{
			// Shown full when there is no real best to measure against.
			m_distanceSlider.value = 1f;
		}

		// Only true on a new best, when the best label counts up from the old record.
		if (currentDistance == bestDistance)
		{
			//animate value until new current distance
			smoother = SmoothingUtilities.FloatLerp(this, oldBestDistance, bestDistance, animateTime, OnBestDistanceChanged);
			smoother.Delay = 1.0f;
			smoother.Play();
		}

		smoother = SmoothingUtilities.FloatLerp(this, m_previousZoneDistance, currentDistance, animateTime, OnDistanceChanged);
		smoother.Delay = 1.0f;
		// Only the current-distance count stops the counting sound, so it must last as long as the
		// others; all three share the same time.
		smoother.OnFinished += OnCountingFinished;
		smoother.Play();
	}

	void OnDistanceChanged(float newValue)
	{
		CurrentDistance.SetText(((int)newValue).FormatDistanceWithMeasurement());

		if (m_setNewBestFlagInAnimator)
		{
			// Cleared on the first tick, so the flag is set once and only after the count has
			// started.
			m_setNewBestFlagInAnimator = false;
			m_animator.SetBool("NewBest", true);
		}

		if (m_playCountingSound)
		{
			Singleton<AudioManager>.Instance.PlayManagedSFX(Singleton<FRAudioLibrary>.Instance.DistanceCounting, true);
		}
	}

	void OnBestDistanceChanged(float newValue)
	{
		BestDistance.SetText(((int)newValue).FormatDistanceWithMeasurement());
	}

	/// <summary>
	/// Update the slider we're using as a progress bar for the percentage of the way to our best distance.
	/// </summary>
	void OnSliderChanged(float newValue)
	{
		m_distanceSlider.value = newValue;		
	}

	void OnCountingFinished(SmoothingUtilities.Smoother smoother)
	{
		// Removed so a reused smoother does not stop the sound again.
		smoother.OnFinished -= OnCountingFinished;
		Singleton<AudioManager>.Instance.StopManagedSFX(Singleton<FRAudioLibrary>.Instance.DistanceCounting, false);

	}

    public void Stop()
    {
        m_animator.SetBool("Play", false);
    }
}
