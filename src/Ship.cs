/*
 * Moves the player's ship forward along its local z axis at a fixed speed while in the Run state,
 * adding each step to Distance. A collision during a run is passed to the game as a crash.
 * Entering Hangar or PreRun resets the distance and puts the ship at its parent's origin, while
 * Run and Crash only change the state, so an attempt's distance is still readable after the crash.
 * Other code reaches the ship through a lazily resolved static instance.
 */
using UnityEngine;

/// <summary>
/// The player's ship: parked in the hangar, waiting at the start, flying forward in a run, or crashed.
/// </summary>
public class Ship : MonoBehaviour
{
    protected static Ship s_instance;

    public static Ship Instance
    {
        get
        {
            // Searches the scene when no ship has stored itself yet, such as when the getter is
            // used before this Awake runs.
            if (s_instance == null)
            {
                s_instance = FindObjectOfType(typeof(Ship)) as Ship;
                if (s_instance == null)
                    MelriLor.Core.Log.Error("An instance of " + typeof(Ship) + " is needed in the scene, but there is none.");
            }
            return s_instance;
        }
    }

    private enum ShipState
    {
        Hangar,
        PreRun,
        Run,
        Crash,
    }

    [SerializeField] private Transform m_modelTransform = null;
    [SerializeField] private ParticleSystem m_coinEffect = null;
    [SerializeField] private float m_speed = 400f;

    private readonly ShipInput m_input = new ShipInput();
    private ShipEffects m_effects;
    private ShipState m_state;

    public Transform ModelTransform { get { return m_modelTransform; } }
    public ShipInput Input { get { return m_input; } }
    public ShipEffects Effects { get { return m_effects ?? (m_effects = new ShipEffects(m_coinEffect)); } }

    /// <summary>
    /// Distance flown forward in the current attempt.
    /// </summary>
    public float Distance { get; private set; }

    void Awake()
    {
        // A ship already stored, by an earlier Awake or by the getter, is kept rather than
        // replaced.
        if (s_instance == null)
        {
            s_instance = this;
        }
    }

    public void SetHangarState()
    {
        EnterState(ShipState.Hangar);
    }

    public void SetPreRunState()
    {
        EnterState(ShipState.PreRun);
    }

    public void SetRunState()
    {
        m_state = ShipState.Run;
    }

    public void SetCrashState()
    {
        m_state = ShipState.Crash;
    }

    private void EnterState(ShipState state)
    {
        m_state = state;
        Distance = 0f;
        transform.localPosition = Vector3.zero;
    }

    void Update()
    {
        if (m_state == ShipState.Run)
        {
            float step = m_speed * Time.deltaTime;
            transform.Translate(new Vector3(0f, 0f, step));
            Distance += step;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (m_state != ShipState.Run)
        {
            return;
        }
        if (GameEventManager.Instance.ShipCrashedWith != null)
        {
            GameEventManager.Instance.ShipCrashedWith(collision);
        }
        // Listeners get the collision before the game switches to its crash state.
        Game.Instance.SetState(Game.GameState.Crash);
    }
}
