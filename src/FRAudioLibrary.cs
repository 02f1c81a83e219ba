// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class FRAudioLibrary : MelriLor.Core.Singleton<FRAudioLibrary>
{
    public string ExperienceCounting;
    public string CoinCounting;
    public string DistanceCounting;
    public string StartButtonPress;
    public string MissionsComplete;
    public string Continue;
    public string CancelContinue;
    public string RetryFlash;
    public string CurrencyConvertButton;
    public string CantAfford;
    public string Purchase;
}
