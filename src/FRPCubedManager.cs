using MelriLor.Core;

/// <summary>The player's PCubed account: push registration and Facebook sign-in, through the game server.</summary>
public class FRPCubedManager : Singleton<FRPCubedManager>
{
    public bool RegisteredForPushNotifications
    {
        get { return GameServer.PushToken != null; }
    }

    public void RegisterForPushNotifications()
    {
        GameServer.PushToken = DeviceNotifications.PushToken;
    }

    public void SignInWithFacebook()
    {
        if (!GameServer.FacebookAvailable)
        {
            Log.Warning("FRPCubedManager | Facebook sign-in is unavailable");
            return;
        }
        GameServer.SignedIn = true;
    }
}
