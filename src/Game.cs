/*
 * Drives the game's state machine between hangar, run setup, active run and crash, holding the
 * scene references each state needs. SetState runs one setup method per state, stores the new
 * state, then raises GameEventManager.StateChanged. Start picks the first state from the UI
 * animator's current state. Update then polls: InitialisingRun becomes Run once the level
 * generator has loaded its first section, and Crash waits out a delay or input before leaving the
 * run screen. Awake first reparents the run objects under the level object.
 */
using UnityEngine;
using MelriLor.Core;
using MelriLor.Analytics;


public class Game : MonoBehaviour 
{
	/// <summary>
	/// None has no case in SetState, so setting it only stores the value and notifies listeners.
	/// </summary>
	public enum GameState 
	{
		None         = 0,
		Intro        = 1,
		Hangar       = 2,
		FreshRun     = 3,
		InitialisingRun = 4,  
		Run          = 5,
		Crash        = 6,
	}
	
	protected static Game s_instance;
	
	/// <summary>
	/// Finds the scene's Game on first access and caches it. If none exists it logs an error and
	/// returns null, and the next access searches again.
	/// </summary>
	public static Game Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType(typeof (Game)) as Game;
				if (s_instance == null)
					MelriLor.Core.Log.Error("An instance of " + typeof(Game) +
					                    " is needed in the scene, but there is none.");
			}

			return s_instance;
		}
	}
	
	[SerializeField] private Ship m_ship = null;
	[SerializeField] private GameObject m_level = null;
	[SerializeField] private RunStatTracker m_runStatTracker = null;
	[SerializeField] private LevelGenerator m_levelGenerator = null;
	[SerializeField] private Pursuer m_pursuer = null;
	[SerializeField] private RelativeOrigin m_relativeOrigin = null;
	[SerializeField] private RunCamera m_runCamera = null;
	[SerializeField] private LightingSelector m_lightingSelector = null;
	[SerializeField] private WorldLighting m_worldLighting = null;
	[SerializeField] private HangarController m_hangar = null;
	[SerializeField] private UIController m_interfaceController = null;
	[SerializeField] private GraphicsManager m_graphicsManager = null;
	[SerializeField] private ProFlareBatch m_proflareBatch = null;
    [SerializeField] private MarkerManager m_markerManager = null;
		
	[SerializeField] private GhostManager m_ghostManager = null;

	[SerializeField] private CurrencyRewardManager m_currencyRewardManager = null;

	/// <summary>
	/// Seconds UpdateCrashDelay waits after a crash before leaving the run screen; screen or module
	/// input ends the wait early.
	/// </summary>
	[SerializeField] private float m_crashDelay = 3.5f;
	
	public Ship Ship
	{	get	{ return m_ship; } }
	
	public GameObject Level
	{	get	{ return m_level; } }
	
	public RunStatTracker RunStatTracker
	{	get	{ return m_runStatTracker; } }
	
	public LevelGenerator LevelGenerator
	{	get	{ return m_levelGenerator; } }
	
	public Pursuer Pursuer
	{	get	{ return m_pursuer; } }
	
	public RelativeOrigin RelativeOrigin
	{	get	{ return m_relativeOrigin; } }
	
	public RunCamera RunCamera
	{	get	{ return m_runCamera; } }
	
	public LightingSelector LightingSelector
	{	get	{ return m_lightingSelector; } }
	
	public WorldLighting WorldLighting
	{	get	{ return m_worldLighting; } }
	
	public HangarController HangarController
	{	get	{ return m_hangar; } }
	
	public UIController UIController
	{	get { return m_interfaceController; } }
	
	public GameState State
	{ get { return m_state; } }
	
	public ProFlareBatch ProFlareBatch
	{ get { return m_proflareBatch; } }

    public MarkerManager MarkerManager { get { return m_markerManager; } }

	public GhostManager GhostManager { get { return m_ghostManager; } }

	private GameState m_state;
	
	/// <summary>
	/// Awake runs before any Start in the scene, so the run objects are already under the level
	/// object when Start sets the first state.
	/// </summary>
	void Awake()
	{
		ReOrganiseHierarchy();
		Singleton<SaleManager>.Instance.Touch ();
	}
	
	void Start()
	{
		Singleton<AudioManager>.Instance.MusicGroup.SetDefaultTrack();
		// Set before the starting state, whose run setup replaces it with the run lighting.
		m_lightingSelector.SetHangarLighting();
		
		// Without a UI controller no state is set, and m_state keeps its default, None, which
		// Update ignores.
		if (m_interfaceController != null)
		{
			// The layer-0 animator state tells where the scene starts: Garage enters the hangar,
			// RunEnter starts run setup, and anything else goes to Intro, which SetState treats
			// like Hangar.
			if (m_interfaceController.Animator.GetCurrentAnimatorStateInfo(0).IsName("Garage"))
			{
				SetState(GameState.Hangar);
				m_hangar.Animator.Play("Hangar");
				

				//	bit of a kludge, but we need to set a valid previous page
				UIController.Instance.Transitioner.Transition(UITransitioner.TransitionType.Forward, null, UIController.Instance.GarageScreen);

			}
			
			else if (m_interfaceController.Animator.GetCurrentAnimatorStateInfo(0).IsName("RunEnter"))
			{
				SetState(GameState.InitialisingRun);				
			}
			else
			{
				SetState(GameState.Intro);
			}
				
		}

		// Sent once at startup, and only if the analytics layer returns an event. This is separate
		// from the per-run "Game Start" event.
		AnalyticEvent gameStartEvent = MelriLor.Analytics.Analytics.Event ("GameStart");

		if (gameStartEvent != null) 
		{
			gameStartEvent.Send();
		}

        Singleton<AchievementsManager>.Instance.Initialise();
	}

    /// <summary>
    /// Moves the camera, pursuer, lighting, ship, relative origin and, if present, the level
    /// generator under m_level, then aims the relative origin's follow target at the ship model. A
    /// null level is only logged; the AddChild calls still run.
    /// </summary>
    void ReOrganiseHierarchy()
    {
        if(m_level == null)
            Log.Error("Warning! Level Object is null.");
        

        Utils.AddChild(m_level, m_runCamera.gameObject);
        Utils.AddChild(m_level, m_pursuer.gameObject);
        Utils.AddChild(m_level, m_worldLighting.gameObject);
        Utils.AddChild(m_level, m_ship.gameObject);

        Utils.AddChild(m_level, m_relativeOrigin.gameObject);
        m_relativeOrigin.FollowTarget.Target = m_ship.ModelTransform;

        if (m_levelGenerator != null)
            Utils.AddChild(m_level, m_levelGenerator.gameObject);
    }
	
	/// <summary>
	/// The setup method runs before m_state changes, so during setup State still returns the
	/// previous state, while StateChanged listeners receive the new one.
	/// </summary>
	public void SetState(GameState state)
	{
		switch(state)
		{
			case GameState.Hangar:
            case GameState.Intro:
				SetHangarState();
				break;
			case GameState.FreshRun:
				SetFreshRunState();
				break;
            case GameState.InitialisingRun:
                SetInitialisingRunState();
                break;
			case GameState.Run:
				SetRunState();
				break;
            case GameState.Crash:
                SetShipCrashedState();
                break;
		}

		m_state = state;

		if (GameEventManager.Instance.StateChanged != null) 
		{
			GameEventManager.Instance.StateChanged.Invoke (m_state);
		}
	}
	
	/// <summary>
	/// Returns everything to menu condition: menu music and looping hangar SFX, ship and relative
	/// origin reset, and hangar lighting on the hangar camera. The run camera, level generator,
	/// pursuer, markers and ghosts are reset or deactivated. Unused assets are unloaded last, after
	/// those objects are disabled.
	/// </summary>
	void SetHangarState()
	{	
		Singleton<AudioManager>.Instance.MusicGroup.SetMenuMusicSubTrack();

		// Start our hangar sfx loops...
		Singleton<AudioManager>.Instance.PlayManagedSFX("SFX/UI/HarddriveLoop", true);
		Singleton<AudioManager>.Instance.PlayManagedSFX("SFX/UI/IndustrialMachineLoop", true);
		
		m_ship.SetHangarState();
		
		m_relativeOrigin.Reset();
		
		m_lightingSelector.SetHangarLighting();
		m_lightingSelector.ApplyLUTSettingsOnCamera(m_hangar.Camera);
		
		m_pursuer.Reset();
		
		m_runCamera.gameObject.SetActive(false);

        // Cleared here because a retry sets it from the current section, and a fresh run does not
        // touch it.
        m_levelGenerator.SectionsToSkip = 0;
        m_levelGenerator.Reset();
        m_levelGenerator.gameObject.SetActive(false);

		m_pursuer.gameObject.SetActive(false);

        m_markerManager.gameObject.SetActive(false);
		if (m_ghostManager)
		{
            m_ghostManager.Reset();
            m_ghostManager.gameObject.SetActive(false);
		}
		
		Singleton<LevelUpManager>.Instance.ResetMultipliers();

		// Flares render against the hangar camera here; run setup switches them to Camera.main.
		m_proflareBatch.GameCamera = m_hangar.Camera; 
	    m_proflareBatch.GameCameraTrans = null;
		
		UIController.Instance.Overlay.ResetCoinCounter();

		ToggleDebugObject(false);
		
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// FreshRun only resets the run stat tracker; object setup happens in InitialisingRun.
	/// </summary>
	void SetFreshRunState()
	{
		m_runStatTracker.ResetForFreshRun();
	}


	/// <summary>
	/// Prepares a run in two ways, chosen by RunStatTracker.IsRetry. A retry resets stats, pursuer,
	/// markers and ghosts and resumes from the current section; a fresh run starts a level load and
	/// a new ghost run. Both paths swap the music, stop the hangar loops, show the run screen,
	/// apply run lighting and perks, activate the run objects and build the level.
	/// </summary>
	void SetInitialisingRunState()
	{
		Singleton<AudioManager>.Instance.MusicGroup.SetRunSubTrack();

		// Stop our hangar sfx loops...
		Singleton<AudioManager>.Instance.StopManagedSFX("SFX/UI/HarddriveLoop", false);		
		Singleton<AudioManager>.Instance.StopManagedSFX("SFX/UI/IndustrialMachineLoop", false);

		if (m_runStatTracker.IsRetry)
		{
			m_runStatTracker.ResetForRetry();
			m_pursuer.ResetForRetry();
		}
		
    	if(!m_runStatTracker.IsRetry)
    	{
    		Singleton<LevelLoadController>.Instance.StartLoad(false);
    	}

        UIController.Instance.Transitioner.Transition(UITransitioner.TransitionType.Immediate, null, UIController.Instance.RunScreen);

		m_ship.SetPreRunState();
		
		m_lightingSelector.SetRunLighting();
		m_lightingSelector.ApplyLUTSettingsOnCamera(m_runCamera.GetComponent<Camera>());
		
		Singleton<AdvertisingManager>.Instance.OnStartLevel();
		Singleton<PerkManager>.Instance.ApplyPerkEffects();
		
		m_runCamera.Reset();
		
		
		m_runCamera.gameObject.SetActive(true);

        m_levelGenerator.gameObject.SetActive(true);

		// The pursuer is enabled only when there is no ghost manager, or when the ghost manager is
		// in debug review mode.
		if (!m_ghostManager || m_ghostManager.DebugGhostReviewMode)
		{
            m_pursuer.gameObject.SetActive(true);
		}

        m_markerManager.gameObject.SetActive(true);

		if (m_ghostManager)
		{
			m_ghostManager.gameObject.SetActive(true);
		}
		
		m_relativeOrigin.Reset();

        m_markerManager.Reset(m_runStatTracker.IsRetry);
		
		if (m_ghostManager)
		{
			if (m_runStatTracker.IsRetry)
			{
				m_ghostManager.ResetForRetry();
				m_ghostManager.ResumeRun();
			}
			else
			{
				m_ghostManager.StartRun();
			}
		}

        // On retry the generator skips every section before the player's current one: at
        // CurrentSection 5, SectionsToSkip becomes 4. It is assigned before the Reset and
        // BuildLevel calls below.
        if (m_runStatTracker.IsRetry)      
            m_levelGenerator.SectionsToSkip = m_levelGenerator.CurrentSection - 1;             

        m_levelGenerator.Reset();

        m_levelGenerator.BuildLevel();

        m_proflareBatch.GameCamera = Camera.main;

		// A retry keeps the flare batch's existing camera transform; a fresh run clears it.
		if(!m_runStatTracker.IsRetry)
    	{
			m_proflareBatch.GameCameraTrans = null;
    	}
		
		if (m_runStatTracker.IsRetry)
		{
			if (GameEventManager.Instance.RunRetry != null)
			{
				GameEventManager.Instance.RunRetry();
			}
		}

		ToggleDebugObject(true);
		
		m_interfaceController.Overlay.ShowAllOverlay ();
		m_interfaceController.RunScreen.SetRunState ();
        UIController.RunScreen.HidePauseButton();
		
		// RunNumber is the stored game count plus one, so with 3 games recorded the event reports
		// run 4.
		AnalyticEvent gameStartEvent = MelriLor.Analytics.Analytics.Event ("Game Start");    
		int runCount = Profile.PlayerProfile.GameStatistics.GameCount;
		if (gameStartEvent != null)
		{
			gameStartEvent.AddInt("RunNumber", runCount + 1);
			gameStartEvent.AddString ("GameMode", "standard");
			gameStartEvent.Send ();
		}
	}
	
	/// <summary>
	/// Reached from Update once the first section has loaded. Hands the hangar, run screen and ship
	/// over to active play and shows the pause button that run setup hid.
	/// </summary>
	void SetRunState()
	{        
		m_hangar.SetRunState();
		
		m_interfaceController.RunScreen.SetRunState ();
		m_interfaceController.Overlay.ShowAllOverlay ();
        UIController.RunScreen.ShowPauseButton();

        m_ship.SetRunState();
	}
	
	/// <summary>
	/// Ends the run. It switches to finale music, records the crash and distance, stops and hides
	/// the pursuer, removes perks, puts the ship and camera into crash mode, hides overlays and
	/// tells the ghosts. The exit timer is armed only when a UI controller exists; without one,
	/// Update never leaves Crash.
	/// </summary>
	void SetShipCrashedState()
    {
        Singleton<AudioManager>.Instance.MusicGroup.SetFinaleSubTrack();

		Instance.RunStatTracker.OnShipCrashed();
		
        if (m_interfaceController != null)
        {
			m_interfaceController.RunScreen.SetCrashState();

			m_runStatTracker.AccumulateDistance();
			
			m_timeAccum = 0;
			m_updateCrashDelay = true;
	    }

        if (m_pursuer)
        {
			m_pursuer.StopFiring();
            m_pursuer.gameObject.SetActive(false);
		}

		Singleton<PerkManager>.Instance.RemovePerkEffects ();

        m_ship.SetCrashState();
        m_runCamera.PlayDeathCamera();
		m_interfaceController.Overlay.HideAllOverlay();
		m_interfaceController.Overlay.BetweenZoneDisplay.Stop ();
		
		if (m_ghostManager)
		{
			m_ghostManager.OnCrash();
		}
    }

	void Update()
	{
		if (m_state == GameState.InitialisingRun)
		{
			if ( m_levelGenerator.HasLoadedFirstSection == true)
			{
				SetState(GameState.Run);	
			}
		}
		else if (m_state == GameState.Crash)
		{
			UpdateCrashDelay();
		}
	}
	
	/// <summary>
	/// Armed by SetShipCrashedState and cleared once the post-crash screen opens, so the exit steps
	/// run once per crash.
	/// </summary>
	private bool m_updateCrashDelay = false;
	private float m_timeAccum = 0;
	
	/// <summary>
	/// Adds frame time until m_crashDelay (3.5 s by default) passes or the player presses the
	/// screen or a module. Then it saves ghost replays, stops screen recording and leaves the run
	/// screen.
	/// </summary>
	void UpdateCrashDelay()
	{
		if (m_updateCrashDelay)
		{
			m_timeAccum += Time.deltaTime;
			
			if (m_timeAccum >= m_crashDelay || Ship.Input.IsScreenDown || Ship.Input.IsModuleDown)
			{
				if (m_ghostManager)
				{
                    // A replay is uploaded only when online and this play-through's best beats the
                    // stored greatest distance. For example, 1200 against 1000 uploads, while 900
                    // does not.
                    bool shouldUploadReplay = NetworkState.CurrentState == NetworkState.Status.Online && m_runStatTracker.BestDistanceThisPlayThrough > m_runStatTracker.GreatestDistance;

                    m_ghostManager.SaveReplays(shouldUploadReplay);
				}
				
				Singleton<MelriLor.Social.ScreenRecorder>.Instance.StopRecording();

                int runCount = Profile.PlayerProfile.GameStatistics.GameCount;
                
                // Players with fewer than two recorded games, and runs that were already retries,
                // go straight to results; everyone else gets the retry popup. GameCount 1 opens
                // results, while GameCount 5 with no retry opens the popup.
                bool retryFirstRun = runCount < 2;
                if(retryFirstRun || m_runStatTracker.IsRetry)
                {
                    UIController.Transitioner.Transition(UITransitioner.TransitionType.Immediate, UIController.RunScreen, UIController.ResultsScreen);                    
                }
                else
                {
                    Singleton<PopupManager>.Instance.OpenPopup<RetryScreen>(false);
                }

				m_updateCrashDelay = false;
			}
		}
	}
	
	void ToggleDebugObject(bool enable)
	{

	}

}
