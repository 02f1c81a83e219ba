using System;
using MelriLor.Store;

/// <summary>
/// Follows the sale in the billing catalogue: while a product carries a running sale (see FRStoreProduct),
/// the store is on sale of that product's type. SaleEnded is raised when it stops.
/// </summary>
public class SaleManager : MelriLor.Core.Singleton<SaleManager>
{
    public static event Action SaleEnded;

    private bool m_isOnSale;
    private SaleType m_activeSaleType;
    private DateTime m_saleEnds;

    public enum SaleType
    {
        PriceSlashSale,
        BonusSale,
    }

    public bool IsOnSale { get { return m_isOnSale; } }

    public SaleType ActiveSaleType { get { return m_activeSaleType; } }

    /// <summary>
    /// Brings the manager up and reads the sale from the catalogue now.
    /// </summary>
    public void Touch()
    {
        Refresh();
    }

    private void OnEnable()
    {
        StoreManager.StoreUpdated += Refresh;
    }

    private void OnDisable()
    {
        StoreManager.StoreUpdated -= Refresh;
    }

    private void Update()
    {
        if (m_isOnSale && DateTime.UtcNow >= m_saleEnds)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        bool wasOnSale = m_isOnSale;
        m_isOnSale = false;

        StoreCatalogue catalogue = StoreManager.Instance.Catalogue;
        if (catalogue != null && catalogue.Products != null)
        {
            foreach (StoreProduct storeProduct in catalogue.Products)
            {
                FRStoreProduct product = new FRStoreProduct(storeProduct);
                if (product.IsOnSale)
                {
                    m_isOnSale = true;
                    m_activeSaleType = product.IsBonusGiftSale ? SaleType.BonusSale : SaleType.PriceSlashSale;
                    m_saleEnds = product.SaleEnds;
                    break;
                }
            }
        }

        if (wasOnSale && !m_isOnSale && SaleEnded != null)
        {
            SaleEnded();
        }
    }
}
