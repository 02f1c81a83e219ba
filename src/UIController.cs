/*
 * Gives the rest of the game one shared entry point to the menu objects. Instance returns the
 * object recorded by the first Awake, or searches the scene for one if it is read before any Awake
 * has run. The inspector-set references are only exposed as read-only properties.
 * SetPreviousSelection acts through the transitioner, so it targets whichever screen the last
 * Transition made current.
 */
using UnityEngine;

/// <summary>
/// Root of the menus: holds the screens, the garage HUD, the run overlay, the transitioner and the UI flow animator.
/// </summary>
public class UIController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run or by the first successful scene search, and kept after that.
    /// </summary>
    protected static UIController s_instance;

    public static UIController Instance
    {
        get
        {
            // The search covers a read made before this object's Awake, for example from another
            // object's Awake. A failed search logs an error and returns null, and the next read
            // searches again.
            if (s_instance == null)
            {
                s_instance = FindObjectOfType(typeof(UIController)) as UIController;
                if (s_instance == null)
                    MelriLor.Core.Log.Error("An instance of " + typeof(UIController) + " is needed in the scene, but there is none.");
            }
            return s_instance;
        }
    }

    /// <summary>
    /// None of these references is checked before use, so each must be set in the inspector for the
    /// methods that use it.
    /// </summary>
    [SerializeField] private Animator m_animator = null;
    [SerializeField] private UITransitioner m_transitioner = null;
    [SerializeField] private GarageHUD m_hud = null;
    [SerializeField] private Overlay m_overlay = null;
    [SerializeField] private GarageScreen m_garageScreen = null;
    [SerializeField] private RunScreen m_runScreen = null;
    [SerializeField] private ResultsScreen m_resultsScreen = null;
    [SerializeField] private MissionScreen m_missionScreen = null;
    [SerializeField] private SettingsScreen m_settingsScreen = null;
    [SerializeField] private InboxScreen m_inboxScreen = null;
    [SerializeField] private SkinsScreen m_skinsScreen = null;
    [SerializeField] private LeaderBoardScreen m_leaderBoardScreen = null;
    [SerializeField] private PrizeTierScreen m_prizeTierScreen = null;
    [SerializeField] private InterstitialAdScreen m_interstitialAdScreen = null;

    public Animator Animator { get { return m_animator; } }
    public UITransitioner Transitioner { get { return m_transitioner; } }
    public GarageHUD HUD { get { return m_hud; } }
    public Overlay Overlay { get { return m_overlay; } }
    public GarageScreen GarageScreen { get { return m_garageScreen; } }
    public RunScreen RunScreen { get { return m_runScreen; } }
    public ResultsScreen ResultsScreen { get { return m_resultsScreen; } }
    public MissionScreen MissionScreen { get { return m_missionScreen; } }
    public SettingsScreen SettingsScreen { get { return m_settingsScreen; } }
    public InboxScreen InboxScreen { get { return m_inboxScreen; } }
    public SkinsScreen SkinsScreen { get { return m_skinsScreen; } }
    public LeaderBoardScreen LeaderBoardScreen { get { return m_leaderBoardScreen; } }
    public PrizeTierScreen PrizeTierScreen { get { return m_prizeTierScreen; } }
    public InterstitialAdScreen InterstitialAdScreen { get { return m_interstitialAdScreen; } }

    void Awake()
    {
        // A second UIController leaves the recorded instance in place; it stays in the scene, but
        // Instance never returns it.
        if (s_instance == null)
        {
            s_instance = this;
        }
    }

    /// <summary>
    /// Remembers what the current screen should select when it is shown again.
    /// </summary>
    public void SetPreviousSelection(GameObject selection)
    {
        // With no current screen yet, the selection is dropped.
        if (m_transitioner.CurrentScreen != null)
        {
            m_transitioner.CurrentScreen.PreviousSelection = selection;
        }
    }

    public void SetTrigger(string trigger)
    {
        // Goes straight to the menu flow animator, so the trigger name must match a parameter in
        // its controller.
        m_animator.SetTrigger(trigger);
    }

    public void ShowGarageHud()
    {
        // Only activates the HUD; this class never deactivates it.
        m_hud.gameObject.SetActive(true);
    }
}
