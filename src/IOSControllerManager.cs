// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class IOSControllerManager : MelriLor.Core.Singleton<IOSControllerManager>
{
    public bool ControllersEnabled { get; set; }
    public bool RemoteEnabled { get; set; }
}
