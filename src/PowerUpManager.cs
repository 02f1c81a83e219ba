// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class PowerUpManager : MelriLor.Core.Singleton<PowerUpManager>
{
    public void AwardPowerUp(string shortName, int amount, bool isLoading) { throw new System.NotImplementedException(); }
}
