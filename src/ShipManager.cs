// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ShipManager : MelriLor.Core.Singleton<ShipManager>
{
    public int DuplicateSkinValue { get; set; }
    public ShipData CurrentShip { get; set; }
    public void AwardShips(string ships, int amount) { throw new System.NotImplementedException(); }
    public void AwardSkins(string skins, int amount, string source, bool isLoading) { throw new System.NotImplementedException(); }
}
