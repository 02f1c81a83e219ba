using UnityEngine;

/// <summary>
/// The garage set: its camera and animator, which move between the hangar's views, and the start of a run.
/// </summary>
public class HangarController : MonoBehaviour
{
    protected static HangarController s_instance;

    public static HangarController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType(typeof(HangarController)) as HangarController;
                if (s_instance == null)
                    MelriLor.Core.Log.Error("An instance of " + typeof(HangarController) + " is needed in the scene, but there is none.");
            }
            return s_instance;
        }
    }

    [SerializeField] private Animator m_animator = null;
    [SerializeField] private Camera m_camera = null;

    public Animator Animator { get { return m_animator; } }
    public Camera Camera { get { return m_camera; } }

    void Awake()
    {
        if (s_instance == null)
        {
            s_instance = this;
        }
    }

    /// <summary>
    /// The run has started: the hangar camera is switched off.
    /// </summary>
    public void SetRunState()
    {
        m_camera.gameObject.SetActive(false);
    }

    public void EnterHangar()
    {
        m_camera.gameObject.SetActive(true);
        m_animator.Play("Hangar");
        if (GameEventManager.Instance.HangerEntered != null)
        {
            GameEventManager.Instance.HangerEntered();
        }
    }

    /// <summary>
    /// Starts a fresh run from the garage.
    /// </summary>
    public void StartRun()
    {
        m_animator.Play("RunEnter");
        Game.Instance.SetState(Game.GameState.FreshRun);
        Game.Instance.SetState(Game.GameState.InitialisingRun);
    }

    public void EnterSkins()
    {
        m_animator.Play("Skins");
    }

    public void EnterPowerUps()
    {
        m_animator.Play("PowerUps");
    }

    public void EnterSettings()
    {
        m_animator.Play("Settings");
    }

    public void EnterInbox()
    {
        m_animator.Play("Inbox");
    }

    public void EnterLeaderboard()
    {
        m_animator.Play("Leaderboard");
    }
}
