/*
 * Writes a ConflictedCloudSave's level and both currencies into three labels set in the inspector,
 * and keeps no state between calls.
 */
using UnityEngine;
using UnityEngine.UI;
using MelriLor.PCubed;

/// <summary>Shows one copy of the save: level and currencies.</summary>
public class UIConflictedCloudSave : MonoBehaviour
{
    [SerializeField]
    private Text m_level;
    [SerializeField]
    private Text m_softCurrency;
    [SerializeField]
    private Text m_hardCurrency;

    public void UpdateText(ConflictedCloudSave save)
    {
        // The level fills the format slot of the ID_LEVEL text; without a translation the raw key
        // is shown.
        m_level.text = UILocalise.GetLocalizedString("ID_LEVEL", save.Level);
        m_softCurrency.text = save.SoftCurrency.FormatCurrency();
        m_hardCurrency.text = save.HardCurrency.FormatCurrency();
    }
}
