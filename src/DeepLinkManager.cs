// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class DeepLinkManager : MelriLor.Core.Singleton<DeepLinkManager>
{
    public void OpenDeepLink(string deepLink) { throw new System.NotImplementedException(); }
}
