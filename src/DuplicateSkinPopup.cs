using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player that a skin won is owned already and shows the gems given for it instead.
/// </summary>
public class DuplicateSkinPopup : UIPopup
{
    [SerializeField]
    private UISkinReward m_skinReward;

    [SerializeField]
    private Text m_valueLabel;

    public void Populate(Skin skin)
    {
        m_skinReward.Populate(skin);
        m_valueLabel.text = Utilities.FormatCurrency(skin.Data.DuplicateValue);
    }

    /// <summary>
    /// Once seen, the duplicate's gems count as shown.
    /// </summary>
    public override void OnTransitionOutFinished()
    {
        base.OnTransitionOutFinished();
        m_skinReward.UnloadResources();
        ShipManager.Instance.DuplicateSkinValue = 0;
        UIController.Instance.HUD.GarageCurrencyDisplay.DeductDuplicateSkinValue = false;
    }

    /// <summary>
    /// Triggered by a button.
    /// </summary>
    public void _OnButtonClick_Close()
    {
        PopupManager.Instance.ClosePopup<DuplicateSkinPopup>();
    }
}
