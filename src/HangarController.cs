// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class HangarController : MonoBehaviour
{
    public static HangarController Instance { get; set; }
    public Animator Animator { get; set; }
    public Camera Camera { get; set; }
    public void SetRunState() { throw new System.NotImplementedException(); }
    public void EnterHangar() { throw new System.NotImplementedException(); }
    public void StartRun() { throw new System.NotImplementedException(); }
    public void EnterSkins() { throw new System.NotImplementedException(); }
    public void EnterPowerUps() { throw new System.NotImplementedException(); }
    public void EnterSettings() { throw new System.NotImplementedException(); }
    public void EnterInbox() { throw new System.NotImplementedException(); }
    public void EnterLeaderboard() { throw new System.NotImplementedException(); }
}
