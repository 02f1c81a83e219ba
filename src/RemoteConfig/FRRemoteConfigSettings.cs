// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace RemoteConfig
{
    public class FRRemoteConfigSettings
    {
        public int VideoAdRewardValue;
        public int HardConversionQuantity;
        public int SoftValueComparedToHard;
        public float TimeBetweenNativeAds;
        public float PlayTimeBeforeInterstitialAds;
        public float MinPlayTimeBetweenInterstitialAds;
        public float PlayTimeBeforeRateGameUpsell;
        public float MinPlayTimeBetweenRateGameUpsells;
        public float PlayTimeBeforeFacebookUpsell;
        public float MinPlayTimeBetweenFacebookUpsells;
        public float PlayTimeBeforeOneTimeOfferUpsell;
        public float MinPlayTimeBetweenOneTimeOfferUpsells;
        public float PlayTimeBeforePushUpsell;
        public float MinPlayTimeBetweenPushUpsells;
        public float PlayTimeBeforeSaleUpsell;
        public float MinPlayTimeBetweenSaleUpsells;
        public float PlayTimeBeforeSaleGiftUpsell;
        public float MinPlayTimeBetweenSaleGiftUpsells;
        public float PlayTimeBeforeAcceleratorUpsell;
        public float MinPlayTimeBetweenAcceleratorUpsells;
        public int ReplayKitRunsBeforeFirstUpsell;
        public int ReplayKitRunsBeforeSecondUpsell;
        public int ReplayKitRunsBeforeThirdUpsell;
    }
}
