/*
 * Each property maps to one PlayerPrefs key named after it with a Settings prefix, and nothing is
 * cached, so every read reflects the latest write. Booleans are stored as ints, 1 for true and 0
 * for false. Counts are plain ints and the last-seen times are floats. Unset keys read as false,
 * zero or 0f.
 */
using UnityEngine;

namespace Profile
{
    /// <summary>
    /// The player's choices and what the upsells have seen, each under its own PlayerPrefs key.
    /// </summary>
    public class ProfileGameSettings
    {
        /// <summary>
        /// Any nonzero stored int reads as true, so a 2 written elsewhere still counts as set; the
        /// setter itself only ever writes 1 or 0.
        /// </summary>
        public bool ForceTouchDisabled { get { return PlayerPrefs.GetInt("Settings.ForceTouchDisabled", 0) != 0; } set { PlayerPrefs.SetInt("Settings.ForceTouchDisabled", value ? 1 : 0); } }
        public bool HasPurchasedFirstTimeOffer { get { return PlayerPrefs.GetInt("Settings.HasPurchasedFirstTimeOffer", 0) != 0; } set { PlayerPrefs.SetInt("Settings.HasPurchasedFirstTimeOffer", value ? 1 : 0); } }
        public bool HasPurchasedDoubler { get { return PlayerPrefs.GetInt("Settings.HasPurchasedDoubler", 0) != 0; } set { PlayerPrefs.SetInt("Settings.HasPurchasedDoubler", value ? 1 : 0); } }
        public bool LaunchFacebookLogin { get { return PlayerPrefs.GetInt("Settings.LaunchFacebookLogin", 0) != 0; } set { PlayerPrefs.SetInt("Settings.LaunchFacebookLogin", value ? 1 : 0); } }
        public bool ReplayKitUpsellAccepted { get { return PlayerPrefs.GetInt("Settings.ReplayKitUpsellAccepted", 0) != 0; } set { PlayerPrefs.SetInt("Settings.ReplayKitUpsellAccepted", value ? 1 : 0); } }
        /// <summary>
        /// ReplayKitUpsellPopup increments this count on each opening and stores the current
        /// GameStatistics.GameCount in ReplayKitUpsellShownAtGame; for example, a showing at game
        /// 12 read back at game 15 is three games ago.
        /// </summary>
        public int ReplayKitUpsellSeenCount { get { return PlayerPrefs.GetInt("Settings.ReplayKitUpsellSeenCount", 0); } set { PlayerPrefs.SetInt("Settings.ReplayKitUpsellSeenCount", value); } }
        public int ReplayKitUpsellShownAtGame { get { return PlayerPrefs.GetInt("Settings.ReplayKitUpsellShownAtGame", 0); } set { PlayerPrefs.SetInt("Settings.ReplayKitUpsellShownAtGame", value); } }
        public bool RateGameRated { get { return PlayerPrefs.GetInt("Settings.RateGameRated", 0) != 0; } set { PlayerPrefs.SetInt("Settings.RateGameRated", value ? 1 : 0); } }
        public bool FacebookUpsellUsed { get { return PlayerPrefs.GetInt("Settings.FacebookUpsellUsed", 0) != 0; } set { PlayerPrefs.SetInt("Settings.FacebookUpsellUsed", value ? 1 : 0); } }
        public bool PushUpsellIncentiveReceived { get { return PlayerPrefs.GetInt("Settings.PushUpsellIncentiveReceived", 0) != 0; } set { PlayerPrefs.SetInt("Settings.PushUpsellIncentiveReceived", value ? 1 : 0); } }
        public bool AdvertisingDisabled { get { return PlayerPrefs.GetInt("Settings.AdvertisingDisabled", 0) != 0; } set { PlayerPrefs.SetInt("Settings.AdvertisingDisabled", value ? 1 : 0); } }
        /// <summary>
        /// The popups copy GameStatistics.TotalPlayTime into these when they open, so the times
        /// share its units; a key never written reads 0f, which places the last showing at play
        /// time zero.
        /// </summary>
        public float LastTimeRateGameWasSeen { get { return PlayerPrefs.GetFloat("Settings.LastTimeRateGameWasSeen", 0f); } set { PlayerPrefs.SetFloat("Settings.LastTimeRateGameWasSeen", value); } }
        public float LastTimeFacebookUpsellWasSeen { get { return PlayerPrefs.GetFloat("Settings.LastTimeFacebookUpsellWasSeen", 0f); } set { PlayerPrefs.SetFloat("Settings.LastTimeFacebookUpsellWasSeen", value); } }
        public float LastTimeFirstTimeOfferUpsellWasSeen { get { return PlayerPrefs.GetFloat("Settings.LastTimeFirstTimeOfferUpsellWasSeen", 0f); } set { PlayerPrefs.SetFloat("Settings.LastTimeFirstTimeOfferUpsellWasSeen", value); } }
        public float LastTimePushUpsellWasSeen { get { return PlayerPrefs.GetFloat("Settings.LastTimePushUpsellWasSeen", 0f); } set { PlayerPrefs.SetFloat("Settings.LastTimePushUpsellWasSeen", value); } }
        public float LastTimeSaleUpsellWasSeen { get { return PlayerPrefs.GetFloat("Settings.LastTimeSaleUpsellWasSeen", 0f); } set { PlayerPrefs.SetFloat("Settings.LastTimeSaleUpsellWasSeen", value); } }
        public float LastTimeSaleGiftUpsellWasSeen { get { return PlayerPrefs.GetFloat("Settings.LastTimeSaleGiftUpsellWasSeen", 0f); } set { PlayerPrefs.SetFloat("Settings.LastTimeSaleGiftUpsellWasSeen", value); } }
        public float LastTimeDoublerUpsellWasSeen { get { return PlayerPrefs.GetFloat("Settings.LastTimeDoublerUpsellWasSeen", 0f); } set { PlayerPrefs.SetFloat("Settings.LastTimeDoublerUpsellWasSeen", value); } }

        /// <summary>
        /// Writes out all of PlayerPrefs, the same as PlayerProfile.Save; the popups call it right
        /// after setting their seen values so those reach disk at once.
        /// </summary>
        public void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
