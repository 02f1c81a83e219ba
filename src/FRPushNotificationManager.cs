// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class FRPushNotificationManager : MelriLor.Core.Singleton<FRPushNotificationManager>
{
    public void Reset() { throw new System.NotImplementedException(); }
}
