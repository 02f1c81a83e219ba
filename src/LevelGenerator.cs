// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class LevelGenerator : MonoBehaviour
{
    public int SectionsToSkip { get; set; }
    public int CurrentSection { get; set; }
    public bool HasLoadedFirstSection { get; set; }
    public SetMetaData ActiveSetMetaData { get; set; }
    public SetTracker SetTracker { get; set; }
    public GameRandom LevelRandom { get; set; }
    public int TilesPerPowerUp { get; set; }
    public int PowerUpGroupsActivated { get; set; }
    public void Reset() { throw new System.NotImplementedException(); }
    public void BuildLevel() { throw new System.NotImplementedException(); }
    public void GenerateDoodads() { throw new System.NotImplementedException(); }
    public void StartChildCoroutine(IEnumerator routine) { throw new System.NotImplementedException(); }
    public void ShiftColumn(int column, int direction) { throw new System.NotImplementedException(); }
}
