// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class RunCamera : MonoBehaviour
{
    public void Reset() { throw new System.NotImplementedException(); }
    public void PlayDeathCamera() { throw new System.NotImplementedException(); }
}
