using Profile;
using UnityEngine;

/// <summary>
/// Offers the first-time offer, bought through its store card. Opening it counts as seen at the current play time.
/// </summary>
public class OneTimeOfferUpsellPopup : UIPopup
{
    [SerializeField]
    private UIStoreProduct m_offer;

    public bool IsInitialised { get; private set; }

    public override void OnBeginTransitionIn()
    {
        base.OnBeginTransitionIn();
        PlayerProfile.GameSettings.LastTimeFirstTimeOfferUpsellWasSeen = PlayerProfile.GameStatistics.TotalPlayTime;
        PlayerProfile.GameSettings.Save();
    }

    /// <summary>
    /// Ready once the store has the card's product.
    /// </summary>
    public bool Populate()
    {
        FRStoreProduct product;
        IsInitialised = m_offer != null && Store.Instance.TryGetProduct(m_offer.ProductID, out product);
        if (IsInitialised)
        {
            m_offer.Refresh();
        }
        return IsInitialised;
    }

    public void _OnButtonClick_Close()
    {
        PopupManager.Instance.ClosePopup<OneTimeOfferUpsellPopup>(UIController.GarageScreen);
    }
}
