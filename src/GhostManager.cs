// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class GhostManager : MonoBehaviour
{
    public bool DebugGhostReviewMode { get; set; }
    public void Reset() { throw new System.NotImplementedException(); }
    public void StartRun() { throw new System.NotImplementedException(); }
    public void ResumeRun() { throw new System.NotImplementedException(); }
    public void ResetForRetry() { throw new System.NotImplementedException(); }
    public void OnCrash() { throw new System.NotImplementedException(); }
    public void SaveReplays(bool upload) { throw new System.NotImplementedException(); }
}
