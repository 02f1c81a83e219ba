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
    public static class PlayerProfile
    {
        public static ProfileCurrency SoftCurrency { get; set; }
        public static ProfileCurrency HardCurrency { get; set; }
        public static ProfileCurrency Tokens { get; set; }
        public static ProfileExperience Experience { get; set; }
        public static ProfileGameSettings GameSettings { get; set; }
        public static ProfileGameStatistics GameStatistics { get; set; }
        public static ProfileNUF NUF { get; set; }
        public static ProfileFenbeLio FenbeLio { get; set; }
        public static void Save() { throw new System.NotImplementedException(); }
    }
}
