/*
 * Raises four one-time events as the run's distance nears and then reaches two marks: the stored
 * best distance and, on a retry, the last crash distance. Reset reads both marks from the run
 * stats and marks any mark of 0 or less as already approached and passed, so it raises nothing.
 * Update checks the marks only in the Run state.
 */
using UnityEngine;

/// <summary>
/// The run's distance markers: the best distance and the last death, raised as the ship approaches and passes them.
/// </summary>
public class MarkerManager : MonoBehaviour
{
    [SerializeField] private GameObject m_bestDistanceMarker = null;
    [SerializeField] private GameObject m_lastDeathMarker = null;
    [SerializeField] private int m_approachDistance = 2000;

    private int m_bestDistance;
    private int m_lastDeathDistance;
    private bool m_bestApproached;
    private bool m_bestPassed;
    private bool m_deathApproached;
    private bool m_deathPassed;

    /// <summary>
    /// A fresh run marks the stored best; a retry also marks where the last attempt crashed.
    /// </summary>
    public void Reset(bool isRetry)
    {
        RunStatTracker stats = Game.Instance.RunStatTracker;
        m_bestDistance = stats.GreatestDistance;
        // A fresh run uses 0, so the last-death events stay silent.
        m_lastDeathDistance = isRetry ? stats.DistanceTravelled : 0;
        // With no best distance yet, both best-distance events are skipped.
        m_bestApproached = m_bestPassed = m_bestDistance <= 0;
        m_deathApproached = m_deathPassed = m_lastDeathDistance <= 0;

        if (GameEventManager.Instance.MarkersRemoved != null)
        {
            GameEventManager.Instance.MarkersRemoved();
        }
    }

    void Update()
    {
        if (Game.Instance.State != Game.GameState.Run)
        {
            return;
        }
        int distance = Game.Instance.RunStatTracker.DistanceTravelled;
        GameEventManager events = GameEventManager.Instance;

        // With a best of 5000 and an approach distance of 2000, the approach event fires at 3000
        // and the pass event at 5000. A best under 2000 gives a negative threshold, so the
        // approach fires on the first Run frame.
        if (!m_bestApproached && distance >= m_bestDistance - m_approachDistance)
        {
            m_bestApproached = true;
            if (events.ApproachingBestDistanceMarker != null)
                events.ApproachingBestDistanceMarker(m_bestDistanceMarker, m_bestDistance);
        }
        // Approach is checked before pass, so a frame that crosses both raises them in that order.
        if (!m_bestPassed && distance >= m_bestDistance)
        {
            m_bestPassed = true;
            if (events.PassedBestDistanceMarker != null)
                events.PassedBestDistanceMarker();
        }
        if (!m_deathApproached && distance >= m_lastDeathDistance - m_approachDistance)
        {
            m_deathApproached = true;
            if (events.ApproachingLastDeathMarker != null)
                events.ApproachingLastDeathMarker(m_lastDeathMarker, m_lastDeathDistance);
        }
        if (!m_deathPassed && distance >= m_lastDeathDistance)
        {
            m_deathPassed = true;
            if (events.PassedLastDeathMarker != null)
                events.PassedLastDeathMarker();
        }
    }
}
