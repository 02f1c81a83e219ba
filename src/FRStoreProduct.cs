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

public class FRStoreProduct
{
    public FRStoreProduct(StoreProduct product) { }
    public StoreProduct Product { get; set; }
    public int Coins { get; set; }
    public int Shards { get; set; }
    public int Artifacts { get; set; }
    public string Price { get; set; }
    public string DefaultPrice { get; set; }
    public bool IsOnSale { get; set; }
    public bool IsBonusGiftSale { get; set; }
    public bool IsPriceSlashedSale { get; set; }
    public int BonusShards { get; set; }
    public int CalculateDiscount() { throw new System.NotImplementedException(); }
}
