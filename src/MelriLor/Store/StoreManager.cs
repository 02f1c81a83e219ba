// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.Store
{
    public class StoreManager : MelriLor.Core.Singleton<StoreManager>
    {
        public static event Action StoreUpdated;
        public StoreCatalogue Catalogue { get; set; }
        public void PurchaseProduct(StoreProduct product) { throw new System.NotImplementedException(); }
    }
}
