// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class PowerUpData
{
    public string ShortName { get; set; }
    public string Name { get; set; }
    public Sprite Icon { get; set; }

    public class PowerUpUpgradeCost
    {
        public CostType Type;
        public int CostAmount;
    }
}
