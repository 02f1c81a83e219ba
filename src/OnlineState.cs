using MelriLor.Core;

/// <summary>
/// Whether the game's servers can be reached, and the message shown when they cannot.
/// </summary>
public class OnlineState : Singleton<OnlineState>
{
    public bool IsPCubedOnline()
    {
        return NetworkState.CurrentState == NetworkState.Status.Online;
    }

    public void ShowOfflineErrorMessage()
    {
        Singleton<PopupManager>.Instance.ShowError(MelriLor.PCubed.PCubedErrorType.StoreOffline);
    }
}
