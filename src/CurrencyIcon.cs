/*
 * Shows a cost. It uses the Premium sprite from the shared CurrencyIcons asset when the type is
 * Premium and both references are set, and always writes the amount through
 * Utilities.FormatCurrency.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A price: the currency's icon and the amount.
/// </summary>
public class CurrencyIcon : MonoBehaviour
{
    [SerializeField]
    private Image m_icon;

    [SerializeField]
    private Text m_amountLabel;

    [SerializeField]
    private CurrencyIcons m_icons;

    public void SetState(CostType type, int amount)
    {
        if (m_icon != null && m_icons != null && type == CostType.Premium)
        {
            m_icon.sprite = m_icons.Premium;
        }
        m_amountLabel.text = Utilities.FormatCurrency(amount);
    }
}
