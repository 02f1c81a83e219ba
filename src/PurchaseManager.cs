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

public class PurchaseManager : MelriLor.Core.Singleton<PurchaseManager>
{
    public bool IsInPurchaseFlow { get; set; }
    public static ProfileCurrency CostTypeToCurrency(CostType type) { throw new System.NotImplementedException(); }
    public void PurchaseItem(int cost, ProfileCurrency currency, Action<PurchaseManager.Result> onComplete) { throw new System.NotImplementedException(); }
    public void CompleteTransaction(PurchaseManager.Result result) { throw new System.NotImplementedException(); }
    public bool CanAffordHardToSoftConversion(int hardQuantity) { throw new System.NotImplementedException(); }
    public void ConvertHardToSoft(int hardQuantity) { throw new System.NotImplementedException(); }
    public int GetConvertedHardToSoftValue(int hardQuantity) { throw new System.NotImplementedException(); }

    public enum Result
    {
        Success,
        Cancelled,
    }
}
