// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class RunScreen : UIScreen
{
    public void SetRunState() { throw new System.NotImplementedException(); }
    public void SetCrashState() { throw new System.NotImplementedException(); }
    public void ShowPauseButton() { throw new System.NotImplementedException(); }
    public void HidePauseButton() { throw new System.NotImplementedException(); }
    public void HideForceTouchBar() { throw new System.NotImplementedException(); }
}
