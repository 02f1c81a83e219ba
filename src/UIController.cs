// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class UIController : MonoBehaviour
{
    public static UIController Instance { get; set; }
    public Animator Animator { get; set; }
    public UITransitioner Transitioner { get; set; }
    public GarageHUD HUD { get; set; }
    public Overlay Overlay { get; set; }
    public GarageScreen GarageScreen { get; set; }
    public RunScreen RunScreen { get; set; }
    public ResultsScreen ResultsScreen { get; set; }
    public MissionScreen MissionScreen { get; set; }
    public SettingsScreen SettingsScreen { get; set; }
    public InboxScreen InboxScreen { get; set; }
    public SkinsScreen SkinsScreen { get; set; }
    public LeaderBoardScreen LeaderBoardScreen { get; set; }
    public PrizeTierScreen PrizeTierScreen { get; set; }
    public void SetPreviousSelection(GameObject selection) { throw new System.NotImplementedException(); }
    public void SetTrigger(string trigger) { throw new System.NotImplementedException(); }
    public void ShowGarageHud() { throw new System.NotImplementedException(); }
}
