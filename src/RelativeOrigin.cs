// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class RelativeOrigin : MonoBehaviour
{
    public FollowTarget FollowTarget { get; set; }
    public void Reset() { throw new System.NotImplementedException(); }
}
