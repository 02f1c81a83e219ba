using UnityEngine;
using UnityEngine.UI;

/// <summary>A tier's badge: its number, and its sprite from the list (tier 1 first).</summary>
public class UIRankIcon : MonoBehaviour
{
    [SerializeField]
    private Text m_tierLabel;
    [SerializeField]
    private Image m_icon;
    [SerializeField]
    private Sprite[] m_tierSprites;

    public void UpdateIcon(RewardTier tier)
    {
        if (m_tierLabel != null)
        {
            m_tierLabel.text = tier.Tier.ToString();
        }
        if (m_icon != null && m_tierSprites != null && tier.Tier >= 1 && tier.Tier <= m_tierSprites.Length)
        {
            m_icon.sprite = m_tierSprites[tier.Tier - 1];
        }
    }
}
