/*
 * Keeps a tournament countdown label current, refreshing it on enable and then every frame after
 * updates. The "ends in" text and clock show only while online with an active leaderboard, whereas
 * the time label is rewritten in every state.
 */
using UnityEngine;
using UnityEngine.UI;
using MelriLor.Core;

public class UITournamentTimer : MonoBehaviour 
{
	public Text m_timeLabel;
	public GameObject m_endsInLabel;
    public GameObject m_clockImage;

    public void OnEnable()
    {
        UpdateText();
    }

	public void LateUpdate()
	{
        UpdateText();
    }

	public void UpdateText()
	{
        bool shouldShow = NetworkState.CurrentState == NetworkState.Status.Online && Singleton<LeaderboardManager>.Instance.IsLeaderboardActive;

        if (m_endsInLabel != null)
        {
            m_endsInLabel.SetActive(shouldShow);
        }

        if (m_clockImage != null)
        {
            m_clockImage.SetActive(shouldShow);
        }

        if (m_timeLabel != null)
        {
            m_timeLabel.text = Singleton<TournamentTimer>.Instance.GetTimeUntilTournamentEnd();
        }
	}
}
