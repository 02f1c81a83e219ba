using UnityEngine;
using Profile;

/// <summary>
/// Tracks a playthrough (a fresh run and its retries): distance, zone, retries, and the bests.
/// </summary>
public class RunStatTracker : MonoBehaviour
{
    [SerializeField] private Ship m_ship = null;

    private int m_accumulatedDistance;
    private int m_attemptDistance;
    private int m_retryCount;
    private int m_videoRetryCount;
    private float m_playTime;

    public bool IsRetry { get; private set; }

    public int DistanceTravelled { get { return m_accumulatedDistance + m_attemptDistance; } }

    /// <summary>
    /// The greatest distance stored when this playthrough began.
    /// </summary>
    public int GreatestDistance { get; private set; }

    public int BestDistanceThisPlayThrough { get; private set; }

    public int ZoneReached { get; private set; }

    /// <summary>
    /// The playthrough's distance as experience, converted at the crash while the run's perks still apply.
    /// </summary>
    public int ExperienceEarned { get; private set; }

    void Awake()
    {
        GreatestDistance = PlayerProfile.GameStatistics.GreatestDistance;
    }

    void Update()
    {
        if (Game.Instance.State == Game.GameState.Run)
        {
            m_attemptDistance = (int)m_ship.Distance;
            ZoneReached = Mathf.Max(ZoneReached, Game.Instance.LevelGenerator.CurrentSection);
            m_playTime += Time.deltaTime;
        }
    }

    public void ResetForFreshRun()
    {
        IsRetry = false;
        m_retryCount = 0;
        m_videoRetryCount = 0;
        m_accumulatedDistance = 0;
        m_attemptDistance = 0;
        ZoneReached = 0;
        BestDistanceThisPlayThrough = 0;
        GreatestDistance = PlayerProfile.GameStatistics.GreatestDistance;
    }

    /// <summary>
    /// A retry carries on the playthrough: the distance so far is kept.
    /// </summary>
    public void ResetForRetry()
    {
        m_attemptDistance = 0;
    }

    /// <summary>
    /// Counts the game and its play time, converts the distance to experience and records the playthrough's best,
    /// storing it when it beats the stored greatest.
    /// </summary>
    public void OnShipCrashed()
    {
        m_attemptDistance = (int)m_ship.Distance;
        PlayerProfile.GameStatistics.GameCount++;
        PlayerProfile.GameStatistics.TotalPlayTime += m_playTime;
        m_playTime = 0f;
        BestDistanceThisPlayThrough = Mathf.Max(BestDistanceThisPlayThrough, DistanceTravelled);
        ExperienceEarned = LevelUpManager.ConvertDistanceToExperience(DistanceTravelled);
        if (BestDistanceThisPlayThrough > PlayerProfile.GameStatistics.GreatestDistance)
        {
            PlayerProfile.GameStatistics.SetGreatestDistance(BestDistanceThisPlayThrough);
        }
        PlayerProfile.Save();
    }

    /// <summary>
    /// Folds the crashed attempt's distance into the playthrough's, so a retry counts on from it.
    /// </summary>
    public void AccumulateDistance()
    {
        m_accumulatedDistance += m_attemptDistance;
        m_attemptDistance = 0;
    }

    public void IncrementRetryCounter(bool wasVideo)
    {
        IsRetry = true;
        m_retryCount++;
        if (wasVideo)
        {
            m_videoRetryCount++;
        }
    }
}
