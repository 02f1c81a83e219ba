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
    public class ProfileExperience
    {
        public int CurrentLevel { get; set; }
        public int Experience { get; set; }
        public void IncreaseLevel(int levels) { throw new System.NotImplementedException(); }
        public void AddLeaderboardResult(int partition, int rank, int tier) { throw new System.NotImplementedException(); }
    }
}
