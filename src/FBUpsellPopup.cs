using Profile;

/// <summary>
/// Asks the player to connect with Facebook. Opening it counts as seen at the current play time.
/// </summary>
public class FBUpsellPopup : UIPopup
{
    public override void OnBeginTransitionIn()
    {
        base.OnBeginTransitionIn();
        PlayerProfile.GameSettings.LastTimeFacebookUpsellWasSeen = PlayerProfile.GameStatistics.TotalPlayTime;
        PlayerProfile.GameSettings.Save();
    }

    public void _OnButtonClick_Connect()
    {
        PlayerProfile.GameSettings.FacebookUpsellUsed = true;
        PlayerProfile.GameSettings.Save();
        FRPCubedManager.Instance.SignInWithFacebook();
        _OnButtonClick_Close();
    }

    public void _OnButtonClick_Close()
    {
        PopupManager.Instance.ClosePopup<FBUpsellPopup>(UIController.GarageScreen);
    }
}
