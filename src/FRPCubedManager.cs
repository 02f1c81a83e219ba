// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class FRPCubedManager : MelriLor.Core.Singleton<FRPCubedManager>
{
    public bool RegisteredForPushNotifications { get; set; }
    public void SignInWithFacebook() { throw new System.NotImplementedException(); }
}
