/*
 * Stores the day's missions and the loyalty streak in PlayerPrefs under keys prefixed
 * "DailyMissions.", counting days as whole UTC days since 1970. Missions are rebuilt lazily from
 * the stored day number and the table, so after RolloverToNextDay clears m_missions, the next read
 * picks that day's rows. Coin pickups and crashes feed AddProgress, which rolls over first unless
 * a completed but unrewarded day must stay for the mission screen. Update only raises
 * DayResetEvent; the stored day changes only through RolloverToNextDay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelriLor.Core;

/// <summary>
/// Today's missions (from the DailyMissions table), their progress from game events, and the loyalty reward state,
/// all kept in PlayerPrefs. A new day queues a reset that RolloverToNextDay applies.
/// </summary>
public class DailyMissionManager : Singleton<DailyMissionManager>
{
    public const int MissionsPerDay = 3;
    private const string Key = "DailyMissions.";

    public class DailyMission
    {
        public string Type;
        public int Target;
        public int Reward;
        public int Progress;
        public bool Collected;

        public bool IsComplete
        {
            // A Target of zero or less counts as complete from the start.
            get { return Progress >= Target; }
        }
    }

    private List<DailyMission> m_table;
    private List<DailyMission> m_missions;
    private DailyMissionRewards m_rewards = new DailyMissionRewards();
    private int m_lastSeenDay;

    public bool IsResetQueued
    {
        // True whenever the stored day differs from today, including when no day was ever stored
        // (-1).
        get { return PlayerPrefs.GetInt(Key + "Day", -1) != Today; }
    }

    public bool HasCompletedDailyMissions
    {
        // TrueForAll is true on an empty list, so the count check stops a day that was never set
        // up from counting as completed.
        get { return Missions.Count > 0 && Missions.TrueForAll(m => m.IsComplete); }
    }

    public bool HasCollectedDailyReward
    {
        get { return PlayerPrefs.GetInt(Key + "RewardCollected", 0) == 1; }
        set { PlayerPrefs.SetInt(Key + "RewardCollected", value ? 1 : 0); }
    }

    public bool IsAllMissionsCollected
    {
        get { return Missions.Count > 0 && Missions.TrueForAll(m => m.Collected); }
    }

    public int RewardIndex
    {
        get { return PlayerPrefs.GetInt(Key + "RewardIndex", 0); }
    }

    public Skin AwardedSkin { get; set; }

    public DailyMissionRewards Rewards
    {
        get { return m_rewards; }
    }

    public List<DailyMission> Missions
    {
        get
        {
            if (m_missions == null)
            {
                m_missions = new List<DailyMission>();
                int day = PlayerPrefs.GetInt(Key + "Day", -1);
                // While no day is stored, the list stays empty.
                for (int i = 0; day >= 0 && i < MissionsPerDay; i++)
                {
                    // Takes consecutive table rows for each day and wraps around. For example, day
                    // 20000 with a 10-row table starts at (20000*3) % 10 = 0 and takes rows 0 to
                    // 2.
                    DailyMission row = Table[(day * MissionsPerDay + i) % Table.Count];
                    DailyMission mission = new DailyMission { Type = row.Type, Target = row.Target, Reward = row.Reward };
                    // Only progress and the collected flag are stored per slot. Type, target and
                    // reward always come from the table, so a changed table changes the current
                    // day's missions.
                    mission.Progress = PlayerPrefs.GetInt(Key + "Progress" + i, 0);
                    mission.Collected = PlayerPrefs.GetInt(Key + "Collected" + i, 0) == 1;
                    m_missions.Add(mission);
                }
            }
            return m_missions;
        }
    }

    private static int Today
    {
        // Whole days since the Unix epoch in UTC, so the day turns at UTC midnight, not local
        // midnight.
        get { return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalDays; }
    }

    private List<DailyMission> Table
    {
        get
        {
            if (m_table == null)
            {
                m_table = new List<DailyMission>();
                foreach (string line in Resources.Load<TextAsset>("DailyMissions").text.Split('\n'))
                {
                    // Trim also drops a trailing carriage return. Lines without exactly three
                    // cells, blanks included, are skipped, and a target or reward that is not a
                    // number makes int.Parse throw.
                    string[] cells = line.Trim().Split('\t');
                    if (cells.Length == 3)
                    {
                        m_table.Add(new DailyMission { Type = cells[0], Target = int.Parse(cells[1]), Reward = int.Parse(cells[2]) });
                    }
                }
            }
            return m_table;
        }
    }

    private void Start()
    {
        // Seeds the last seen day, so Update raises DayResetEvent only when the day changes during
        // this session and not at startup.
        m_lastSeenDay = Today;
        GameEventManager.Instance.CoinPickedUp += OnCoinPickedUp;
        GameEventManager.Instance.StateChanged += OnGameStateChanged;
    }

    private void OnDestroy()
    {
        GameEventManager.Instance.CoinPickedUp -= OnCoinPickedUp;
        GameEventManager.Instance.StateChanged -= OnGameStateChanged;
    }

    /// <summary>Announces a day that turns while the game runs.</summary>
    private void Update()
    {
        if (m_lastSeenDay != Today)
        {
            m_lastSeenDay = Today;
            if (GameEventManager.Instance.DayResetEvent != null)
            {
                GameEventManager.Instance.DayResetEvent();
            }
        }
    }

    /// <summary>
    /// Assigns today's missions. The loyalty streak moves on when yesterday's reward was collected, else starts over.
    /// </summary>
    public void RolloverToNextDay()
    {
        int day = PlayerPrefs.GetInt(Key + "Day", -1);
        // The streak advances only if the stored day was exactly yesterday and its reward was
        // collected. For example, stored day 99 on day 100 with the reward collected gives
        // RewardIndex+1; a skipped day or an uncollected reward resets it to 0.
        PlayerPrefs.SetInt(Key + "RewardIndex", day == Today - 1 && HasCollectedDailyReward ? RewardIndex + 1 : 0);
        HasCollectedDailyReward = false;
        PlayerPrefs.SetInt(Key + "Day", Today);
        for (int i = 0; i < MissionsPerDay; i++)
        {
            PlayerPrefs.SetInt(Key + "Progress" + i, 0);
            PlayerPrefs.SetInt(Key + "Collected" + i, 0);
        }
        // Clearing the cache makes Missions rebuild from the new day number and the cleared slots.
        m_missions = null;
    }

    /// <summary>Grants a completed mission's coins once.</summary>
    public void CollectMission(int index)
    {
        DailyMission mission = Missions[index];
        // Incomplete or already collected missions grant nothing, so repeat calls pay out once at
        // most.
        if (!mission.IsComplete || mission.Collected)
        {
            return;
        }

        mission.Collected = true;
        PlayerPrefs.SetInt(Key + "Collected" + index, 1);
        // The mission's reward is paid as soft currency, with no popup.
        m_rewards.CollectRewards(null, new List<GameReward> { new GameReward(RewardType.SoftCurrency, mission.Reward) }, false);
    }

    private void OnCoinPickedUp(int amount)
    {
        AddProgress("Coins", amount, false);
    }

    private void OnGameStateChanged(Game.GameState state)
    {
        if (state == Game.GameState.Crash)
        {
            AddProgress("Runs", 1, false);
            // Distance keeps the best single run instead of a running sum, hence best is true.
            AddProgress("Distance", Game.Instance.RunStatTracker.DistanceTravelled, true);
        }
    }

    /// <summary>
    /// Progress goes to today's missions, set up first when the day has none yet. A stale day whose loyalty reward
    /// waits is left for the mission screen to grant and roll over.
    /// </summary>
    private void AddProgress(string type, int amount, bool best)
    {
        // When rollover is held back, every stale mission is already complete, so the capped
        // update below keeps each one at its target.
        if (IsResetQueued && !(HasCompletedDailyMissions && !HasCollectedDailyReward))
        {
            RolloverToNextDay();
        }
        for (int i = 0; i < Missions.Count; i++)
        {
            DailyMission mission = Missions[i];
            if (mission.Type == type && !mission.Collected)
            {
                // Progress is capped at Target. For example, with a target of 500 coins and
                // progress 480, a pickup of 30 gives 500. With best set, progress 300 and a run of
                // 250 stays at 300.
                mission.Progress = Math.Min(mission.Target, best ? Math.Max(mission.Progress, amount) : mission.Progress + amount);
                PlayerPrefs.SetInt(Key + "Progress" + i, mission.Progress);
            }
        }
    }
}
