// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class LightingPreset : ScriptableObject
{
    public void UnloadResources() { throw new System.NotImplementedException(); }
    public void ApplySceneSettings() { throw new System.NotImplementedException(); }
    public void ApplyRunSettings(bool isHangar) { throw new System.NotImplementedException(); }
    public void ApplyLUTSettingsOnCamera(Camera cam) { throw new System.NotImplementedException(); }
    public void MoveSceneObjectToDeathCamera(Camera cam) { throw new System.NotImplementedException(); }
}
