using System;
using MelriLor.Core;

/// <summary>
/// Counts down to the current tournament's end, which it fetches from the server at start and each time the game comes
/// back to the hangar, so a new tournament brings its own.
/// </summary>
public class TournamentTimer : Singleton<TournamentTimer>
{
    private DateTime? m_endTime;

    private void Start()
    {
        GameEventManager.Instance.StateChanged += OnGameStateChanged;
        Refresh();
    }

    private void OnDestroy()
    {
        GameEventManager.Instance.StateChanged -= OnGameStateChanged;
    }

    /// <summary>"2d 05h" while more than a day is left, else "hh:mm:ss"; empty with no tournament.</summary>
    public string GetTimeUntilTournamentEnd()
    {
        if (m_endTime == null)
        {
            return "";
        }

        TimeSpan left = m_endTime.Value - DateTime.UtcNow;
        if (left < TimeSpan.Zero)
        {
            left = TimeSpan.Zero;
        }
        return left.Days > 0 ? string.Format("{0}d {1:00}h", left.Days, left.Hours)
            : string.Format("{0:00}:{1:00}:{2:00}", left.Hours, left.Minutes, left.Seconds);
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
        GameServer.Request(this, () => GameServer.Leaderboard, OnBoardReceived);
    }

    private void OnBoardReceived(GameServer.Board board)
    {
        if (board != null)
        {
            m_endTime = board.EndTime;
        }
    }
}
