// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.Advertising
{
    public static class Advertising
    {
        public static event Action<string, string, int> RewardedVideoRewarded;
        public static event Action<int, int> OfferwallAdCredited;
        public static event Action OfferwallClosed;
        public static void ShowOfferwall(string placement) { throw new System.NotImplementedException(); }
        public static bool IsOfferwallAvailable() { throw new System.NotImplementedException(); }
        public static void CacheInterstitial(string placement) { throw new System.NotImplementedException(); }
        public static Interstitial GetInterstitial(string placement) { throw new System.NotImplementedException(); }
        public static void CacheVideo(string placementId) { throw new System.NotImplementedException(); }
        public static bool IsVideoAvailable(string placementId) { throw new System.NotImplementedException(); }
        public static Video GetVideo(string placementId) { throw new System.NotImplementedException(); }
    }
}
