/*
 * Errors PopupManager shows by name, which also serves as the localisation key.
 */
namespace MelriLor.PCubed
{
    public enum Error
    {
        StorePurchaseInvalid,
    }
}
