/*
 * Keeps the last tournament board fetched from the server and works out the player's standing from
 * it on each read. Refresh allows one request at a time and raises LeaderboardUpdatedEvent twice,
 * once as it starts with no data and once when the board arrives. Update raises
 * LeaderboardExpiredEvent once per board once its end time passes, and the expired popup is marked
 * seen per board id in PlayerPrefs so it shows once across sessions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelriLor.Core;

/// <summary>
/// The current tournament's board and the player's standing on it, fetched from the server at start and each time the
/// game comes back to the hangar. Announces updates, and the board's end once.
/// </summary>
public class LeaderboardManager : Singleton<LeaderboardManager>
{
    /// <summary>
    /// The board id is appended, so each board's popup is marked seen separately.
    /// </summary>
    private const string ExpiredSeenKey = "Leaderboard.ExpiredSeen.";

    public static event Action LeaderboardUpdatedEvent;
    public static event Action LeaderboardExpiredEvent;

    private GameServer.Board m_board;
    private bool m_refreshing;
    private bool m_hasData;
    private bool m_expiredAnnounced;

    /// <summary>Whether the last refresh brought the board; cleared while a refresh is under way.</summary>
    public bool HasLeaderboardData
    {
        get { return m_hasData; }
    }

    public bool HasValidLeaderboard
    {
        get { return m_board != null && !string.IsNullOrEmpty(m_board.Id); }
    }

    public bool HasLeaderboardExpired
    {
        get { return HasValidLeaderboard && DateTime.UtcNow >= m_board.EndTime; }
    }

    public bool IsLeaderboardRefreshing
    {
        get { return m_refreshing; }
    }

    public bool IsPlayerOnCurrentLeaderboard
    {
        get { return HasValidLeaderboard && m_board.Scores.ContainsKey(Alias); }
    }

    public bool IsLeaderboardActive
    {
        get { return HasValidLeaderboard && !HasLeaderboardExpired; }
    }

    public bool ShouldShowLeaderboardExpiredPopup
    {
        get { return HasLeaderboardExpired && PlayerPrefs.GetInt(ExpiredSeenKey + m_board.Id, 0) == 0; }
    }

    /// <summary>1 for the best score; 0 when the player is not on the board.</summary>
    public int PlayersRank
    {
        get
        {
            if (!IsPlayerOnCurrentLeaderboard)
            {
                return 0;
            }
            // Rank is 1 plus the count of strictly higher scores, so ties share a rank: with 90,
            // 80, 80, 70 and a player on 80, only 90 is higher and both 80s rank 2.
            int rank = 1;
            foreach (int score in m_board.Scores.Values)
            {
                rank += score > PlayersScore ? 1 : 0;
            }
            return rank;
        }
    }

    public int PlayersScore
    {
        get { return IsPlayerOnCurrentLeaderboard ? m_board.Scores[Alias] : 0; }
    }

    /// <summary>The board's aliases and scores, best first, at most count of them.</summary>
    public List<KeyValuePair<string, int>> GetTopEntries(int count)
    {
        // Copies the scores so sorting leaves the board untouched; with no valid board the list is
        // empty.
        List<KeyValuePair<string, int>> entries = new List<KeyValuePair<string, int>>(HasValidLeaderboard ? m_board.Scores : new Dictionary<string, int>());
        entries.Sort((a, b) => b.Value.CompareTo(a.Value));
        // A count above the number of entries returns them all; a negative count makes GetRange
        // throw.
        return entries.GetRange(0, Math.Min(count, entries.Count));
    }

    private static string Alias
    {
        // An empty string stands in for a missing alias, since looking up a null key in a
        // Dictionary throws.
        get { return Profile.PlayerProfile.FenbeLio.Alias ?? ""; }
    }

    private void Start()
    {
        GameEventManager.Instance.StateChanged += OnGameStateChanged;
        Refresh();
    }

    private void OnDestroy()
    {
        GameEventManager.Instance.StateChanged -= OnGameStateChanged;
    }

    private void Update()
    {
        // Expiry is checked against the clock each frame, so the event fires on the first frame
        // after the board's end time.
        if (HasLeaderboardExpired && !m_expiredAnnounced)
        {
            m_expiredAnnounced = true;
            Raise(LeaderboardExpiredEvent);
        }
    }

    public void ShowLeaderboardExpiredPopup()
    {
        // Marked seen before opening, so ShouldShowLeaderboardExpiredPopup is false from then on;
        // calling this with no board throws.
        PlayerPrefs.SetInt(ExpiredSeenKey + m_board.Id, 1);
        PopupManager.Instance.OpenPopup<UILeaderboardExpiredPopup>(false);
    }

    private void OnGameStateChanged(Game.GameState state)
    {
        if (state == Game.GameState.Hangar)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        // A Hangar entry during a pending request is dropped, not queued.
        if (m_refreshing)
        {
            return;
        }
        m_refreshing = true;
        // Listeners called here see HasLeaderboardData false and IsLeaderboardRefreshing true.
        m_hasData = false;
        Raise(LeaderboardUpdatedEvent);
        // A missing server board is replaced with a new empty Board.
        GameServer.Request(this, () => GameServer.Leaderboard ?? new GameServer.Board(), OnBoardReceived);
    }

    private void OnBoardReceived(GameServer.Board board)
    {
        m_refreshing = false;
        // A null result keeps the previous board but leaves HasLeaderboardData false.
        if (board != null)
        {
            // The announced flag survives only when the same board id comes back, so a new board
            // can announce its own expiry.
            m_expiredAnnounced = m_expiredAnnounced && m_board != null && m_board.Id == board.Id;
            m_board = board;
            m_hasData = true;
        }
        Raise(LeaderboardUpdatedEvent);
    }

    private static void Raise(Action action)
    {
        if (action != null)
        {
            action();
        }
    }
}
