using Profile;

/// <summary>
/// Tells the player what turning on push notifications brings. Opening it counts as seen at the current play time.
/// </summary>
public class PushNotificationUpsellPopup : UIPopup
{
    public override void OnBeginTransitionIn()
    {
        base.OnBeginTransitionIn();
        PlayerProfile.GameSettings.LastTimePushUpsellWasSeen = PlayerProfile.GameStatistics.TotalPlayTime;
        PlayerProfile.GameSettings.Save();
    }

    public void _OnButtonClick_Accept()
    {
        FRPCubedManager.Instance.RegisterForPushNotifications();
        _OnButtonClick_Close();
    }

    public void _OnButtonClick_Close()
    {
        PopupManager.Instance.ClosePopup<PushNotificationUpsellPopup>(UIController.GarageScreen);
    }
}
