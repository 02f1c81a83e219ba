using Profile;

/// <summary>
/// Tells the player of the bonus-shard sale. Opening it counts as seen at the current play time.
/// </summary>
public class SaleGiftUpsellPopup : UIPopup
{
    public override void OnBeginTransitionIn()
    {
        base.OnBeginTransitionIn();
        PlayerProfile.GameSettings.LastTimeSaleGiftUpsellWasSeen = PlayerProfile.GameStatistics.TotalPlayTime;
        PlayerProfile.GameSettings.Save();
    }

    public void _OnButtonClick_Shop()
    {
        PopupManager.Instance.ClosePopup<SaleGiftUpsellPopup>(null);
        PopupManager.Instance.OpenPopup<StorePopup>(false);
    }

    public void _OnButtonClick_Close()
    {
        PopupManager.Instance.ClosePopup<SaleGiftUpsellPopup>(UIController.GarageScreen);
    }
}
