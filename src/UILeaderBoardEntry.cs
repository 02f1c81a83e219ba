// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class UILeaderBoardEntry : MonoBehaviour
{
    public Text NameLabel;
    public Text DistanceLabel;
    public virtual void Show(bool show) { throw new System.NotImplementedException(); }
    public void UpdateInfo(int rank, string alias, int score) { throw new System.NotImplementedException(); }
}
