// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class PowerUpDatabase
{
    public static PowerUpDatabase Instance { get; set; }
    public PowerUpData GetPowerUpByEnum(PowerUpType type) { throw new System.NotImplementedException(); }
    public PowerUpData GetPowerUpByShortName(string shortName) { throw new System.NotImplementedException(); }
}
