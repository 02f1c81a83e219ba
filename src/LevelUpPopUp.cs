/// <summary>
/// Shown when the player reaches a new level.
/// </summary>
public class LevelUpPopUp : UIPopup
{
}
