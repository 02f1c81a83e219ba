using UnityEngine;

/// <summary>
/// Moves between screens: the from-screen goes out and the to-screen comes in, at once or over m_transitionTime.
/// </summary>
public class UITransitioner : MonoBehaviour
{
    [SerializeField] private float m_transitionTime = 0.3f;

    private UIScreen m_from;
    private UIScreen m_to;
    private float m_timeLeft;

    public UIScreen CurrentScreen { get; set; }

    public bool IsTransitioning { get { return m_to != null; } }

    public void Transition(UITransitioner.TransitionType type, UIScreen from, UIScreen to)
    {
        // An interrupted transition ends at once; the shield stays up for the new one.
        if (IsTransitioning)
        {
            FinishTransition(false);
        }

        // Without a from-screen, the current one goes out.
        if (from == null && CurrentScreen != to)
        {
            from = CurrentScreen;
        }
        if (from != null)
        {
            from.OnBeginTransitionOut();
        }
        to.OnBeginTransitionIn();
        CurrentScreen = to;

        m_from = from;
        m_to = to;
        m_timeLeft = type == TransitionType.Immediate ? 0f : m_transitionTime;
        if (m_timeLeft <= 0f)
        {
            FinishTransition(true);
        }
    }

    void Update()
    {
        if (IsTransitioning)
        {
            m_timeLeft -= Time.unscaledDeltaTime;
            if (m_timeLeft <= 0f)
            {
                FinishTransition(true);
            }
        }
    }

    private void FinishTransition(bool dropShield)
    {
        UIScreen from = m_from;
        UIScreen to = m_to;
        m_from = null;
        m_to = null;

        if (from != null && from != to)
        {
            from.OnTransitionOutFinished();
        }
        to.OnTransitionInFinished();

        // Screens raise the shield before a transition; it drops once the new screen is in.
        if (dropShield && InputShield.Instance != null)
        {
            InputShield.Instance.Disable();
        }
    }

    public enum TransitionType
    {
        Immediate,
        Forward,
        Backward,
    }
}
