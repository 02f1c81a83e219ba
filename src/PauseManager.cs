// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class PauseManager
{
    public static bool IsPaused { get; set; }
    public static void TogglePause() { throw new System.NotImplementedException(); }
}
