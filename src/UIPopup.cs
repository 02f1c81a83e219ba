/// <summary>
/// A screen that PopupManager opens over the current screen.
/// </summary>
public class UIPopup : UIScreen
{
}
