// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class NUFManager : MelriLor.Core.Singleton<NUFManager>
{
    public NUFManager.NUFState State { get; set; }
    public bool ShouldSkipGarage() { throw new System.NotImplementedException(); }
    public void JumpToNameEntry() { throw new System.NotImplementedException(); }
    public void ButtonClicked() { throw new System.NotImplementedException(); }

    public enum NUFState
    {
        MissingWeaponEntry,
        NameEntry,
    }
}
