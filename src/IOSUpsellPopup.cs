/// <summary>
/// Tells the player of the game on other Apple devices.
/// </summary>
public class IOSUpsellPopup : UIPopup
{
    public void _OnButtonClick_Close()
    {
        PopupManager.Instance.ClosePopup<IOSUpsellPopup>(UIController.GarageScreen);
    }
}
