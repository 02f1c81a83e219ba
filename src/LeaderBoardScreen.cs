/*
 * Each time the screen opens, its fixed rows are filled from the leaderboard's top entries. Rows
 * beyond the entry count are hidden, ranks count from 1, and any row whose name equals the
 * player's alias is highlighted.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>A garage sub-screen: the board's top entries, the player's own row highlighted; back returns to the garage.</summary>
public class LeaderBoardScreen : UIScreen
{
    [SerializeField]
    private UITopLeaderBoardEntry[] m_rows;

    protected override void Awake()
    {
        base.Awake();
        InitialiseButtonSFX();
    }

    public override void OnBeginTransitionIn()
    {
        // Asks for as many entries as there are rows, but fewer may come back.
        List<KeyValuePair<string, int>> entries = LeaderboardManager.Instance.GetTopEntries(m_rows.Length);
        for (int i = 0; i < m_rows.Length; i++)
        {
            m_rows[i].Show(i < entries.Count);
            if (i < entries.Count)
            {
                // The row index gives the rank, so the third row shows rank 3.
                m_rows[i].UpdateInfo(i + 1, entries[i].Key, entries[i].Value);
                m_rows[i].UpdatePerkInfo();
                m_rows[i].HighlightRow(entries[i].Key == Profile.PlayerProfile.FenbeLio.Alias);
            }
        }
        // The base transition starts only after every row has been filled or hidden.
        base.OnBeginTransitionIn();
    }

    /// <summary>The rows' prize images are released once the screen is left.</summary>
    public override void OnTransitionOutFinished()
    {
        base.OnTransitionOutFinished();
        foreach (UITopLeaderBoardEntry row in m_rows)
        {
            row.UnloadResources();
        }
    }

    public void _OnButtonClick_TransitionBack()
    {
        UIController.Instance.SetPreviousSelection(null);
        // The hangar camera and animator go back to the garage view before the backward transition
        // plays.
        HangarController.Instance.EnterHangar();
        UIController.Transitioner.Transition(UITransitioner.TransitionType.Backward, this, UIController.GarageScreen);
    }
}
