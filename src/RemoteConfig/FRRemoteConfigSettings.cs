/*
 * A ScriptableObject of tuning values that RemoteConfigManager loads on first access; the fields
 * are public, so Unity serialises them into the asset and other code reads them directly.
 */
using UnityEngine;

namespace RemoteConfig
{
    /// <summary>
    /// The values the game takes from remote config; the defaults are the asset Resources "Data/RemoteConfigSettings".
    /// </summary>
    public class FRRemoteConfigSettings : ScriptableObject
    {
        /// <summary>
        /// These are plain ints and floats with no range checks, so zero or negative values in the
        /// asset pass straight through to callers.
        /// </summary>
        public int VideoAdRewardValue;
        public int HardConversionQuantity;
        /// <summary>
        /// The soft currency given per unit of hard; PurchaseManager multiplies the hard amount by
        /// it.
        /// </summary>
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
