/// <summary>
/// Thanks the player for a purchase made in the store.
/// </summary>
public class UIThankYouPopUp : UIPopup
{
    public void _OnButtonClick_Close()
    {
        PopupManager.Instance.ClosePopup<UIThankYouPopUp>(null);
    }
}
