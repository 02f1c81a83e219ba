// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class DoodadData : ScriptableObject
{
    public GameObject DoodadPrefab;
    public int Number;
    public float MinX;
    public float MaxX;
    public float MinY;
    public float MaxY;
    public float MinZ;
    public float MaxZ;
    public Vector3 RotationMin;
    public Vector3 RotationMax;
}
