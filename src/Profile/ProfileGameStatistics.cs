// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Profile
{
    public class ProfileGameStatistics
    {
        public int GameCount { get; set; }
        public float TotalPlayTime { get; set; }
        public void SetGreatestDistance(int distance) { throw new System.NotImplementedException(); }
        public void HighScoreSet(bool set) { throw new System.NotImplementedException(); }
        public void SetWeatherConditionsSeen(int count) { throw new System.NotImplementedException(); }
    }
}
