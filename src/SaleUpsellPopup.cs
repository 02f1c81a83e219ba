using Profile;

/// <summary>
/// Tells the player of the price-slash sale. Opening it counts as seen at the current play time.
/// </summary>
public class SaleUpsellPopup : UIPopup
{
    public override void OnBeginTransitionIn()
    {
        base.OnBeginTransitionIn();
        PlayerProfile.GameSettings.LastTimeSaleUpsellWasSeen = PlayerProfile.GameStatistics.TotalPlayTime;
        PlayerProfile.GameSettings.Save();
    }

    public void _OnButtonClick_Shop()
    {
        PopupManager.Instance.ClosePopup<SaleUpsellPopup>(null);
        PopupManager.Instance.OpenPopup<StorePopup>(false);
    }

    public void _OnButtonClick_Close()
    {
        PopupManager.Instance.ClosePopup<SaleUpsellPopup>(UIController.GarageScreen);
    }
}
