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
    public class ProfileGameSettings
    {
        public bool ForceTouchDisabled { get; set; }
        public bool HasPurchasedFirstTimeOffer { get; set; }
        public bool HasPurchasedDoubler { get; set; }
        public bool LaunchFacebookLogin { get; set; }
        public bool ReplayKitUpsellAccepted { get; set; }
        public int ReplayKitUpsellSeenCount { get; set; }
        public int ReplayKitUpsellShownAtGame { get; set; }
        public bool RateGameRated { get; set; }
        public bool FacebookUpsellUsed { get; set; }
        public bool PushUpsellIncentiveReceived { get; set; }
        public bool AdvertisingDisabled { get; set; }
        public float LastTimeRateGameWasSeen { get; set; }
        public float LastTimeFacebookUpsellWasSeen { get; set; }
        public float LastTimeFirstTimeOfferUpsellWasSeen { get; set; }
        public float LastTimePushUpsellWasSeen { get; set; }
        public float LastTimeSaleUpsellWasSeen { get; set; }
        public float LastTimeSaleGiftUpsellWasSeen { get; set; }
        public float LastTimeDoublerUpsellWasSeen { get; set; }
        public void Save() { throw new System.NotImplementedException(); }
    }
}
