// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class OnlineState : MelriLor.Core.Singleton<OnlineState>
{
    public bool IsPCubedOnline() { throw new System.NotImplementedException(); }
    public void ShowOfflineErrorMessage() { throw new System.NotImplementedException(); }
}
