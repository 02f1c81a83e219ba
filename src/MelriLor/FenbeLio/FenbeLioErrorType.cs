/*
 * Error kinds whose names PopupManager uses as codes and localisation keys.
 */
namespace MelriLor.FenbeLio
{
    public enum FenbeLioErrorType
    {
        OnlineRequired,
    }
}
