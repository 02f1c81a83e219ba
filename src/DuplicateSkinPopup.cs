// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class DuplicateSkinPopup : UIPopup
{
    public void Populate(Skin skin) { throw new System.NotImplementedException(); }
}
