// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class SkinData
{
    public SkinType Type { get; set; }
    public ResourcesObject TopLeaderboard { get; set; }
    public Vector2 TopLeaderboardOffsetUV { get; set; }
}
