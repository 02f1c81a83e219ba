// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class Ship : MonoBehaviour
{
    public static Ship Instance { get; set; }
    public Transform ModelTransform { get; set; }
    public ShipInput Input { get; set; }
    public ShipEffects Effects { get; set; }
    public void SetHangarState() { throw new System.NotImplementedException(); }
    public void SetPreRunState() { throw new System.NotImplementedException(); }
    public void SetRunState() { throw new System.NotImplementedException(); }
    public void SetCrashState() { throw new System.NotImplementedException(); }
}
