/*
 * Shows one store product, looked up by ProductID, and starts its purchase. OnEnable fetches the
 * product from the Store, and Refresh then writes its currency amounts and price and switches the
 * card into one of three layouts: no sale, slashed price or bonus shards. Each Toggle method turns
 * on its own group and title and hides the others, so one layout shows after Refresh. Purchases go
 * through the StorePopup taken from the PopupManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStoreProduct : MonoBehaviour
{
    /// <summary>
    /// Key passed to Store.TryGetProduct in OnEnable; Refresh does nothing while no product was
    /// found.
    /// </summary>
    public string ProductID = string.Empty;

    // Buttons
    [SerializeField]
    protected Button m_purchaseButton;

    // FRStoreProduct
    protected FRStoreProduct m_product;


    // Currency Labels
    [Header("Currency Labels")]
    public Text CoinLabel;
    public Text ShardLabel;
    public Text ArtifactLabel;


    // No Sale
    [Header("No Sale")]
    public GameObject NoSaleParent;
    public Text NonSalePriceLabel;

    
    // Slashed Prices
    [Header("Slashed Prices")]
    public GameObject SlashedPricesParent;
    public Text DiscountLabel;
    public Text OffLabel;
    public Text DefaultSalePriceLabel;
    public Text DiscountedPriceLabel;


    // Bonus Shards
    [Header("Bonus Shards")]
    public GameObject BonusShardParent;
    public Text BonusLabel;
    public Text BonusQuantityLabel;
    public Text GiftLabel;


    // Titles
    [Header("Titles")]
    public GameObject BestDeal;
    public GameObject BestValue;


    /// <summary>
    /// Compared with the product category exactly as written to pick out the coin doubler.
    /// </summary>
    private const string AcceleratorKey = "acclerator";
    private const string NumberFormatKey = "ID_STORE_GET_FORMAT";
    private const string ContainsKey = "ID_STORE_CONTAINS";
    private const string OffKey = "ID_STORE_OFF";
    private const string BonusKey = "ID_STORE_SALE_BONUS";
    private const string GiftKey = "ID_STORE_SALE_GIFT";
    
    protected virtual void Awake()
    {
        // Price labels start blank so no placeholder text shows before Refresh fills them.
        SetText(DefaultSalePriceLabel, string.Empty);
        SetText(DiscountedPriceLabel, string.Empty);
        SetText(NonSalePriceLabel, string.Empty);

    }

    protected virtual void OnEnable()
    {
        // Fetched again on each enable; labels stay blank until Refresh runs after this.
        MelriLor.Core.Singleton<Store>.Instance.TryGetProduct(ProductID, out m_product);
    }

    public void OnButtonPressed()
    {
        MelriLor.Core.Singleton<AudioManager>.Instance.PlayManagedSFX(MelriLor.Core.Singleton<FRAudioLibrary>.Instance.Purchase, false);
        PurchaseProduct();
    }
    
    private void PurchaseProduct()
    {
        StorePopup storePopup = MelriLor.Core.Singleton<PopupManager>.Instance.GetPopup<StorePopup>();

        if (m_product == null)
        {
            MelriLor.Core.Singleton<PopupManager>.Instance.ShowError(MelriLor.PCubed.Error.StorePurchaseInvalid, null);
        }

        storePopup.PurchaseProduct(m_product);
    }

    public void Refresh()
    {
        if (m_product == null)
            return;

        // Amounts and the regular price are written before the layout is chosen, so they are
        // current in every layout.
        SetText(CoinLabel, Utilities.FormatCurrency(m_product.Coins));
        SetText(ShardLabel, Utilities.FormatCurrency(m_product.Shards));
        SetText(ArtifactLabel, Utilities.FormatCurrency(m_product.Artifacts));
        SetText(NonSalePriceLabel, m_product.DefaultPrice);

        // Both the product's own flag and the global sale must be on for any sale layout.
        if(!m_product.IsOnSale || !MelriLor.Core.Singleton<SaleManager>.Instance.IsOnSale)
        {
            ToggleNoSale();
            return;
        }

		// Coin doubler
		if(Profile.PlayerProfile.GameSettings.HasPurchasedDoubler && m_product.Product.Category == AcceleratorKey)
		{
			// Once the doubler is owned, accelerator products show no sale.
			ToggleNoSale();
			return;
		}
		
        // Bonus gift sales are checked before slashed prices, so a product flagged as both shows
        // the bonus layout; a zero bonus or zero discount falls back to no sale.
        if (m_product.IsBonusGiftSale)
        {
            if(m_product.BonusShards == 0)
                ToggleNoSale();
            else
                ToggleBonusShardSale();
        }
        else if (m_product.IsPriceSlashedSale)
        {
            if(m_product.CalculateDiscount() == 0)
                ToggleNoSale();
            else
                TogglePriceSlashSale();
        }
        else
        {
            ToggleNoSale();
        }
    }

    /// <summary>
    /// Needs m_purchaseButton assigned; the labels may be left empty because SetText skips them.
    /// </summary>
    public void SetInteractive(bool enable)
    {
        m_purchaseButton.interactable = enable;
    }

    private void ToggleNoSale()
    {
        Utilities.ToggleObject(NoSaleParent, true);
        Utilities.ToggleObject(SlashedPricesParent, false);
        Utilities.ToggleObject(DefaultSalePriceLabel, false);
        Utilities.ToggleObject(BonusShardParent, false);
        // BestValue shows only in the no-sale layout and BestDeal only in the two sale layouts.
        Utilities.ToggleObject(BestValue, true);
        Utilities.ToggleObject(BestDeal, false);
        SetText(NonSalePriceLabel, m_product.DefaultPrice);
    }

    private void TogglePriceSlashSale()
    {
        Utilities.ToggleObject(NoSaleParent, false);
        Utilities.ToggleObject(SlashedPricesParent, true);
        Utilities.ToggleObject(DefaultSalePriceLabel, true);
        Utilities.ToggleObject(BonusShardParent, false);
        Utilities.ToggleObject(BestValue, false);
        Utilities.ToggleObject(BestDeal, true);
        
        SetText(DiscountedPriceLabel, m_product.Price);
        SetText(DefaultSalePriceLabel, m_product.DefaultPrice);

        int discount = m_product.CalculateDiscount();
        // E.g. a discount of 30 is shown as "30%" next to the localised off text.
        SetText(DiscountLabel, string.Format("{0}%", discount));
        SetText(OffLabel, UILocalise.GetLocalizedString(OffKey));
    }

    private void ToggleBonusShardSale()
    {
        Utilities.ToggleObject(NoSaleParent, false);
        Utilities.ToggleObject(SlashedPricesParent, false);
        Utilities.ToggleObject(DefaultSalePriceLabel, false);
        Utilities.ToggleObject(BonusShardParent, true);
        Utilities.ToggleObject(BestValue, false);
        Utilities.ToggleObject(BestDeal, true);

        // The bonus count is printed with ToString, not through FormatCurrency like the other
        // amounts.
        SetText(BonusQuantityLabel, m_product.BonusShards.ToString());
        SetText(BonusLabel, UILocalise.GetLocalizedString(BonusKey));
        SetText(GiftLabel, UILocalise.GetLocalizedString(GiftKey));
    }

    private void SetText(Text textObj, string text)
    {
        if (textObj != null)
            textObj.text = text;
    }
}
