/// <summary>Tells the player the tournament has ended.</summary>
public class UILeaderboardExpiredPopup : UIPopup
{
    public void _OnButtonClick_Close()
    {
        PopupManager.Instance.ClosePopup(null);
    }
}
