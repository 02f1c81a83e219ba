// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class SaleManager : MelriLor.Core.Singleton<SaleManager>
{
    public static event Action SaleEnded;
    public bool IsOnSale { get; set; }
    public SaleManager.SaleType ActiveSaleType { get; set; }
    public void Touch() { throw new System.NotImplementedException(); }

    public enum SaleType
    {
        PriceSlashSale,
        BonusSale,
    }
}
