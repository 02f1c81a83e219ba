// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class AchievementsManager : MelriLor.Core.Singleton<AchievementsManager>
{
    public void Initialise() { throw new System.NotImplementedException(); }
    public void ShowAchievementsUI() { throw new System.NotImplementedException(); }
}
