/*
 * Fills and toggles one row's labels. The rank label is optional, so a row built without one skips
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>One leaderboard row: rank, alias and score.</summary>
public class UILeaderBoardEntry : MonoBehaviour
{
    public Text NameLabel;
    public Text DistanceLabel;
    [SerializeField]
    private Text m_rankLabel;

    /// <summary>
    /// Hides the labels rather than the entry, so the entry's own object stays active; the method
    /// is virtual so subclasses can toggle more.
    /// </summary>
    public virtual void Show(bool show)
    {
        NameLabel.gameObject.SetActive(show);
        DistanceLabel.gameObject.SetActive(show);
        if (m_rankLabel != null)
        {
            m_rankLabel.gameObject.SetActive(show);
        }
    }

    public void UpdateInfo(int rank, string alias, int score)
    {
        if (m_rankLabel != null)
        {
            m_rankLabel.text = rank.ToString();
        }
        NameLabel.text = alias;
        DistanceLabel.text = score.FormatDistanceWithMeasurement();
    }
}
