// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class LevelLoadController : MelriLor.Core.Singleton<LevelLoadController>
{
    public bool LoadingAllowed { get; set; }
    public void StartLoad(bool isRetry) { throw new System.NotImplementedException(); }
    public void FinishLoad() { throw new System.NotImplementedException(); }
    public void StartRetry() { throw new System.NotImplementedException(); }
}
