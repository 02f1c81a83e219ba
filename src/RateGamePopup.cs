using Profile;
using UnityEngine;

/// <summary>
/// Asks the player to rate the game. Opening it counts as seen at the current play time.
/// </summary>
public class RateGamePopup : UIPopup
{
    [SerializeField]
    private string m_rateLink = string.Empty;

    public override void OnBeginTransitionIn()
    {
        base.OnBeginTransitionIn();
        PlayerProfile.GameSettings.LastTimeRateGameWasSeen = PlayerProfile.GameStatistics.TotalPlayTime;
        PlayerProfile.GameSettings.Save();
    }

    public void _OnButtonClick_Rate()
    {
        PlayerProfile.GameSettings.RateGameRated = true;
        PlayerProfile.GameSettings.Save();
        DeepLinkManager.Instance.OpenDeepLink(m_rateLink);
        _OnButtonClick_Close();
    }

    public void _OnButtonClick_Close()
    {
        PopupManager.Instance.ClosePopup<RateGamePopup>(UIController.GarageScreen);
    }
}
