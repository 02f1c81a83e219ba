using UnityEngine;
using UnityEngine.UI;

/// <summary>Shows today's missions, one row each: description, progress and a collect button once complete.</summary>
public class UIDailyMissionGroup : MonoBehaviour
{
    [SerializeField]
    private Text[] m_descriptions;
    [SerializeField]
    private Text[] m_progress;
    [SerializeField]
    private Button[] m_collectButtons;

    /// <summary>Each collect button collects its row, beside the listeners others add (the screen's click sound).</summary>
    private void Awake()
    {
        for (int i = 0; i < m_collectButtons.Length; i++)
        {
            int index = i;
            m_collectButtons[i].onClick.AddListener(() => Collect(index));
        }
    }

    /// <summary>Builds the rows from the manager's missions; animate replays the group's show animation.</summary>
    public void Initialise(bool animate)
    {
        var missions = DailyMissionManager.Instance.Missions;
        for (int i = 0; i < m_descriptions.Length; i++)
        {
            bool shown = i < missions.Count;
            m_descriptions[i].gameObject.SetActive(shown);
            m_collectButtons[i].gameObject.SetActive(shown && missions[i].IsComplete && !missions[i].Collected);
            if (!shown)
            {
                continue;
            }

            m_descriptions[i].text = UILocalise.GetLocalizedString("ID_MISSION_" + missions[i].Type.ToUpper(), missions[i].Target);
            m_progress[i].text = missions[i].Progress + " / " + missions[i].Target;
        }

        Animator animator = GetComponent<Animator>();
        if (animate && animator != null)
        {
            animator.SetTrigger("Show");
        }
    }

    private void Collect(int index)
    {
        DailyMissionManager.Instance.CollectMission(index);
        Initialise(false);
    }
}
