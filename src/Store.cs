/*
 * Sits between the game and the billing StoreManager. While enabled, it subscribes to the
 * manager's events and re-raises them as its own static events, crediting the profile first for
 * successful purchases. Purchases and restores are refused with an error event when the catalogue
 * is missing or empty. Product lookups wrap catalogue entries in FRStoreProduct. Restored
 * transactions are announced again as successes without any crediting here.
 */
using System;
using System.Collections.Generic;
using MelriLor.Store;
using Profile;

/// <summary>
/// The game's store over the billing SDK: finds products in its catalogue, buys them, credits what a paid
/// purchase holds and passes the results on as the game's store events.
/// </summary>
public class Store : MelriLor.Core.Singleton<Store>
{
    public const string UnavailableError = "Store is currently unavailable.";
    public const string InvalidProductError = "Product is not in the store.";

    public static event Action StoreUpdatedEvent;
    public static event Action<Transaction> PurchaseSucceededEvent;
    public static event Action<string> PurchaseFailedEvent;
    public static event Action<string> PurchaseCancelledEvent;
    public static event Action<Transaction> PurchaseFinishedEvent;
    public static event Action RestorePurchasesFinishedEvent;
    public static event Action<string> RestorePurchasesFailedEvent;

    public bool IsStoreReady
    {
        get
        {
            StoreCatalogue catalogue = StoreManager.Instance.Catalogue;
            // Ready means a catalogue with at least one product; an empty catalogue counts as
            // unavailable.
            return catalogue != null && catalogue.Products != null && catalogue.Products.Count > 0;
        }
    }

    private void OnEnable()
    {
        StoreManager.StoreUpdated += OnStoreUpdated;
        StoreManager.PurchaseSucceeded += OnPurchaseSucceeded;
        StoreManager.PurchaseFailed += OnPurchaseFailed;
        StoreManager.RestoreFinished += OnRestoreFinished;
    }

    private void OnDisable()
    {
        StoreManager.StoreUpdated -= OnStoreUpdated;
        StoreManager.PurchaseSucceeded -= OnPurchaseSucceeded;
        StoreManager.PurchaseFailed -= OnPurchaseFailed;
        StoreManager.RestoreFinished -= OnRestoreFinished;
    }

    public void UpdateStore()
    {
        StoreManager.Instance.RequestCatalogue();
    }

    public void RestorePurchases()
    {
        if (IsStoreReady)
        {
            StoreManager.Instance.RestorePurchases();
        }
        else if (RestorePurchasesFailedEvent != null)
        {
            RestorePurchasesFailedEvent(UnavailableError);
        }
    }

    public void PurchaseProduct(FRStoreProduct product)
    {
        if (product != null && IsStoreReady)
        {
            StoreManager.Instance.PurchaseProduct(product.Product);
        }
        else
        {
            // Local failures go through the same handler as SDK failures, so listeners get one
            // PurchaseFailedEvent. A null product is reported as invalid even when the store is
            // down.
            OnPurchaseFailed(product == null ? InvalidProductError : UnavailableError);
        }
    }

    public bool TryGetProduct(string productId, out FRStoreProduct product)
    {
        product = null;
        if (IsStoreReady)
        {
            StoreProduct found = StoreManager.Instance.Catalogue.Products.Find(p => p.Identifier == productId);
            // Returns false both when the store is not ready and when no product has the id. A new
            // wrapper is made on each call.
            product = found != null ? new FRStoreProduct(found) : null;
        }
        return product != null;
    }

    private void OnStoreUpdated()
    {
        if (StoreUpdatedEvent != null)
        {
            StoreUpdatedEvent();
        }
    }

    /// <summary>
    /// Credits the coins, shards (with any bonus-sale shards) and artifacts of a paid product.
    /// </summary>
    private void OnPurchaseSucceeded(Transaction transaction)
    {
        FRStoreProduct product = new FRStoreProduct(transaction.Product);
        Credit(PlayerProfile.SoftCurrency, product.Coins);
        // Bonus shards count only while the product's bonus-gift sale runs; for example, 100
        // shards with 20 bonus credit 120.
        Credit(PlayerProfile.HardCurrency, product.Shards + (product.IsBonusGiftSale ? product.BonusShards : 0));
        Credit(PlayerProfile.Tokens, product.Artifacts);
        // Saved once after all three credits, before listeners hear of the purchase.
        PlayerProfile.Save();

        if (PurchaseSucceededEvent != null)
        {
            PurchaseSucceededEvent(transaction);
        }
        if (PurchaseFinishedEvent != null)
        {
            PurchaseFinishedEvent(transaction);
        }
    }

    private void OnPurchaseFailed(string error)
    {
        if (PurchaseFailedEvent != null)
        {
            PurchaseFailedEvent(error);
        }
    }

    private void OnRestoreFinished(List<Transaction> restored)
    {
        // Restored transactions raise PurchaseSucceededEvent but not PurchaseFinishedEvent, and
        // they skip OnPurchaseSucceeded, so nothing is credited for them here.
        foreach (Transaction transaction in restored)
        {
            if (PurchaseSucceededEvent != null)
            {
                PurchaseSucceededEvent(transaction);
            }
        }
        if (RestorePurchasesFinishedEvent != null)
        {
            RestorePurchasesFinishedEvent();
        }
    }

    private static void Credit(ProfileCurrency currency, int amount)
    {
        // Zero or negative amounts are skipped, so a product lacking a currency leaves that
        // balance untouched.
        if (amount > 0)
        {
            currency.Increase(amount, ProfileCurrency.ChangeType.Awarded, false);
        }
    }
}
