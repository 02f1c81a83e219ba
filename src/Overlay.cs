// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class Overlay : MonoBehaviour
{
    public UIBetweenZoneDisplay BetweenZoneDisplay { get; set; }
    public void ShowAllOverlay() { throw new System.NotImplementedException(); }
    public void HideAllOverlay() { throw new System.NotImplementedException(); }
    public void ResetCoinCounter() { throw new System.NotImplementedException(); }
}
