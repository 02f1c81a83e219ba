using Profile;

/// <summary>
/// Asks the player to turn on screen recording. Each opening counts as one of its showings, at the current game.
/// </summary>
public class ReplayKitUpsellPopup : UIPopup
{
    public override void OnBeginTransitionIn()
    {
        base.OnBeginTransitionIn();
        PlayerProfile.GameSettings.ReplayKitUpsellSeenCount++;
        PlayerProfile.GameSettings.ReplayKitUpsellShownAtGame = PlayerProfile.GameStatistics.GameCount;
        PlayerProfile.GameSettings.Save();
    }

    public void _OnButtonClick_Accept()
    {
        PlayerProfile.GameSettings.ReplayKitUpsellAccepted = true;
        PlayerProfile.GameSettings.Save();
        MelriLor.Social.ScreenRecorder.Instance.ToggleRecordingEnabled(true);
        _OnButtonClick_Close();
    }

    public void _OnButtonClick_Close()
    {
        PopupManager.Instance.ClosePopup<ReplayKitUpsellPopup>(UIController.GarageScreen);
    }
}
