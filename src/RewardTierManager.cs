using System;
using System.Collections.Generic;
using MelriLor.Core;

/// <summary>
/// The current tournament's prize tiers, fetched from the server at start and each time the game comes back to the
/// hangar, so a new tournament brings its own. Announces each answer.
/// </summary>
public class RewardTierManager : Singleton<RewardTierManager>
{
    public static event Action RewardTiersUpdatedEvent;

    private List<RewardTier> m_tiers;

    public bool RewardTiersReady
    {
        get { return m_tiers != null && m_tiers.Count > 0; }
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

    public RewardTier GetRewardTier(int tier)
    {
        return RewardTiersReady ? m_tiers.Find(t => t.Tier == tier) : null;
    }

    /// <summary>The tier whose ranks hold the rank; the lowest tier for a player off the board (rank 0).</summary>
    public RewardTier GetTierForRank(int rank)
    {
        if (!RewardTiersReady)
        {
            return null;
        }
        RewardTier found = m_tiers.Find(t => rank >= t.FirstRank && rank <= t.LastRank);
        return found ?? m_tiers[m_tiers.Count - 1];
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
            m_tiers = board.Tiers;
        }
        if (RewardTiersUpdatedEvent != null)
        {
            RewardTiersUpdatedEvent();
        }
    }
}
