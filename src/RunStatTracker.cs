// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class RunStatTracker : MonoBehaviour
{
    public bool IsRetry { get; set; }
    public int DistanceTravelled { get; set; }
    public int GreatestDistance { get; set; }
    public int BestDistanceThisPlayThrough { get; set; }
    public int ZoneReached { get; set; }
    public void ResetForFreshRun() { throw new System.NotImplementedException(); }
    public void ResetForRetry() { throw new System.NotImplementedException(); }
    public void OnShipCrashed() { throw new System.NotImplementedException(); }
    public void AccumulateDistance() { throw new System.NotImplementedException(); }
    public void IncrementRetryCounter(bool wasVideo) { throw new System.NotImplementedException(); }
}
