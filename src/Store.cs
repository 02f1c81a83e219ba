// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Audio;
using Data;
using MelriLor.Advertising;
using MelriLor.Analytics;
using MelriLor.Core;
using MelriLor.FenbeLio;
using MelriLor.FenbeLio.Services;
using MelriLor.PCubed;
using MelriLor.PCubed.Services;
using MelriLor.Social;
using MelriLor.Store;
using Profile;
using RemoteConfig;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Audio;
using FRPCubed.Models;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class Store : MelriLor.Core.Singleton<Store>
{
    public static event Action StoreUpdatedEvent;
    public static event Action<Transaction> PurchaseSucceededEvent;
    public static event Action<string> PurchaseFailedEvent;
    public static event Action<string> PurchaseCancelledEvent;
    public static event Action<Transaction> PurchaseFinishedEvent;
    public static event Action RestorePurchasesFinishedEvent;
    public static event Action<string> RestorePurchasesFailedEvent;
    public bool IsStoreReady { get; set; }
    public void UpdateStore() { throw new System.NotImplementedException(); }
    public void RestorePurchases() { throw new System.NotImplementedException(); }
    public void PurchaseProduct(FRStoreProduct product) { throw new System.NotImplementedException(); }
    public bool TryGetProduct(string productId, out FRStoreProduct product) { throw new System.NotImplementedException(); }
}
