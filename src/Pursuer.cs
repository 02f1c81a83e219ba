// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class Pursuer : MonoBehaviour
{
    public void Reset() { throw new System.NotImplementedException(); }
    public void ResetForRetry() { throw new System.NotImplementedException(); }
    public void StopFiring() { throw new System.NotImplementedException(); }
}
