/*
 * Server request outcomes: None means success, and the others map to errors that PopupManager
 * shows.
 */
namespace MelriLor.PCubed
{
    public enum PCubedErrorType
    {
        None,
        InvalidRewardData,
        StoreOffline,
        PurchaseFailure,
    }
}
