// Stands in for the billing SDK: the catalogue comes from a data file, a purchase answers unpaid unless a test
// approves it, and a restore finds nothing.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace MelriLor.Store
{
    public class StoreManager : MelriLor.Core.Singleton<StoreManager>
    {
        public const string CataloguePath = "Billing/StoreCatalogue";
        public const string UnpaidError = "Payment was not made.";

        /// <summary>
        /// Set only by a test: the next purchase is paid. Cleared by that purchase.
        /// </summary>
        public static bool ApproveNextPurchase;

        public static event Action StoreUpdated;
        public static event Action<Transaction> PurchaseSucceeded;
        public static event Action<string> PurchaseFailed;
        public static event Action<List<Transaction>> RestoreFinished;

        private StoreCatalogue m_catalogue;

        public StoreCatalogue Catalogue
        {
            get
            {
                if (m_catalogue == null)
                {
                    TextAsset file = Resources.Load<TextAsset>(CataloguePath);
                    m_catalogue = file != null ? JsonSerializer.Deserialize<StoreCatalogue>(file.text) : null;
                }
                return m_catalogue;
            }
        }

        public void RequestCatalogue()
        {
            if (Catalogue != null && StoreUpdated != null)
            {
                StoreUpdated();
            }
        }

        public void PurchaseProduct(StoreProduct product)
        {
            bool paid = ApproveNextPurchase;
            ApproveNextPurchase = false;

            if (!paid)
            {
                if (PurchaseFailed != null)
                {
                    PurchaseFailed(UnpaidError);
                }
            }
            else if (PurchaseSucceeded != null)
            {
                PurchaseSucceeded(new Transaction(product));
            }
        }

        public void RestorePurchases()
        {
            if (RestoreFinished != null)
            {
                RestoreFinished(new List<Transaction>());
            }
        }
    }
}
