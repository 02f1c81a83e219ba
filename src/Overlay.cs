using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-run overlay: its child elements, the between-zone display and the run's coin counter.
/// </summary>
public class Overlay : MonoBehaviour
{
    [SerializeField] private UIBetweenZoneDisplay m_betweenZoneDisplay = null;
    [SerializeField] private Text m_coinCounter = null;

    private int m_coins;

    public UIBetweenZoneDisplay BetweenZoneDisplay { get { return m_betweenZoneDisplay; } }

    void OnEnable()
    {
        GameEventManager.Instance.CoinPickedUp += OnCoinPickedUp;
        GameEventManager.Instance.SectionReached += OnSectionReached;
    }

    void OnDisable()
    {
        GameEventManager.Instance.CoinPickedUp -= OnCoinPickedUp;
        GameEventManager.Instance.SectionReached -= OnSectionReached;
    }

    public void ShowAllOverlay()
    {
        SetElementsActive(true);
    }

    public void HideAllOverlay()
    {
        SetElementsActive(false);
    }

    public void ResetCoinCounter()
    {
        m_coins = 0;
        m_coinCounter.text = m_coins.ToString();
    }

    private void OnCoinPickedUp(int amount)
    {
        m_coins += amount;
        m_coinCounter.text = m_coins.ToString();
    }

    /// <summary>
    /// While shown (in a run), the display plays the zone reached. Sections count from 1 and the display's zones
    /// from 0; the zone's title is its set's name.
    /// </summary>
    private void OnSectionReached(int section)
    {
        if (m_betweenZoneDisplay.gameObject.activeInHierarchy)
        {
            m_betweenZoneDisplay.Play(section - 1, Game.Instance.LevelGenerator.ActiveSetMetaData.name, string.Empty);
        }
    }

    private void SetElementsActive(bool active)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(active);
        }
    }
}
