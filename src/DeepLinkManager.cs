using UnityEngine;

/// <summary>
/// Follows a deep link: the game's own links (game://store) open that part of the game, any other link opens
/// outside it.
/// </summary>
public class DeepLinkManager : MelriLor.Core.Singleton<DeepLinkManager>
{
    public const string Scheme = "game://";
    public const string StoreLink = Scheme + "store";

    public void OpenDeepLink(string deepLink)
    {
        if (deepLink == StoreLink)
        {
            PopupManager.Instance.OpenPopup<StorePopup>(false);
        }
        else if (!string.IsNullOrEmpty(deepLink) && !deepLink.StartsWith(Scheme))
        {
            Application.OpenURL(deepLink);
        }
        else
        {
            MelriLor.Core.Log.Warning("DeepLinkManager | Unknown game link: " + deepLink);
        }
    }
}
