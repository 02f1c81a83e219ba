/// <summary>
/// Passes a change in the player's offers on to the store: the catalogue is announced again, so the store,
/// its cards and the sale follow the profile.
/// </summary>
public class StoreMessaging : MelriLor.Core.Singleton<StoreMessaging>
{
    public void ProcessStoreMessages()
    {
        Store.Instance.UpdateStore();
    }
}
