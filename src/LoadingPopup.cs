/// <summary>
/// Shown over the screen while a server request is pending.
/// </summary>
public class LoadingPopup : UIPopup
{
}
