using UnityEngine;

/// <summary>
/// A kind of scenery scattered over a set: the prefab, how many copies, and the ranges of their
/// positions and rotations.
/// </summary>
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
