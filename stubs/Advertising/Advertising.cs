// Stands in for the ad network SDK: cached interstitials and rewarded videos per placement, and the offerwall.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriLor.Advertising
{
    public static class Advertising
    {
        public static event Action<string, string, int> RewardedVideoRewarded;
        public static event Action<int, int> OfferwallAdCredited;
        public static event Action OfferwallClosed;
        public static event Action InterstitialReady;
        public static event Action VideoReady;

        private static readonly Dictionary<string, Interstitial> s_interstitials = new Dictionary<string, Interstitial>();
        private static readonly Dictionary<string, Video> s_videos = new Dictionary<string, Video>();
        private static int s_offerwallFrames = -1;
        private static int s_offerwallCredits;
        private static Runner s_runner;

        /// <summary>
        /// A full-screen ad or the offerwall is on screen; nothing else can show meanwhile.
        /// </summary>
        public static bool IsShowing
        {
            get
            {
                return s_offerwallFrames >= 0 || AnyShowing(s_interstitials.Values) || AnyShowing(s_videos.Values);
            }
        }

        public static void ShowOfferwall(string placement)
        {
            if (IsOfferwallAvailable())
            {
                s_offerwallFrames = 1;
            }
        }

        /// <summary>
        /// Host side: an offer completed on the shown offerwall, credited as the network would.
        /// </summary>
        public static void CreditOfferwall(int credits)
        {
            if (s_offerwallFrames >= 0)
            {
                s_offerwallCredits += credits;
                if (OfferwallAdCredited != null)
                {
                    OfferwallAdCredited(credits, s_offerwallCredits);
                }
            }
        }

        public static bool IsOfferwallAvailable()
        {
            EnsureRunner();
            return !IsShowing;
        }

        public static void CacheInterstitial(string placement)
        {
            if (!IsLive(GetInterstitial(placement)))
            {
                s_interstitials[Key(placement)] = new Interstitial(placement);
            }
        }

        public static Interstitial GetInterstitial(string placement)
        {
            EnsureRunner();
            Interstitial ad;
            s_interstitials.TryGetValue(Key(placement), out ad);
            return ad;
        }

        public static void CacheVideo(string placementId)
        {
            if (!IsLive(GetVideo(placementId)))
            {
                s_videos[Key(placementId)] = new Video(placementId);
            }
        }

        public static bool IsVideoAvailable(string placementId)
        {
            Video video = GetVideo(placementId);
            return video != null && video.State == Ad.AdState.Ready;
        }

        public static Video GetVideo(string placementId)
        {
            EnsureRunner();
            Video video;
            s_videos.TryGetValue(Key(placementId), out video);
            return video;
        }

        internal static void Remove(Interstitial ad)
        {
            if (GetInterstitial(ad.Placement) == ad)
            {
                s_interstitials.Remove(Key(ad.Placement));
            }
        }

        internal static void RaiseInterstitialReady()
        {
            if (InterstitialReady != null)
            {
                InterstitialReady();
            }
        }

        internal static void RaiseVideoReady()
        {
            if (VideoReady != null)
            {
                VideoReady();
            }
        }

        internal static void RaiseVideoRewarded(string placementId, string rewardId, int amount)
        {
            if (RewardedVideoRewarded != null)
            {
                RewardedVideoRewarded(placementId, rewardId, amount);
            }
        }

        private static bool IsLive(Ad ad)
        {
            return ad != null && ad.State <= Ad.AdState.Showing;
        }

        private static bool AnyShowing<T>(IEnumerable<T> ads) where T : Ad
        {
            foreach (T ad in ads)
            {
                if (ad.State == Ad.AdState.Showing)
                {
                    return true;
                }
            }
            return false;
        }

        private static string Key(string placement)
        {
            return placement ?? string.Empty;
        }

        /// <summary>
        /// The SDK's state lives as long as the scene object that drives it: a new engine run starts empty.
        /// </summary>
        private static void EnsureRunner()
        {
            if (s_runner == null)
            {
                s_interstitials.Clear();
                s_videos.Clear();
                s_offerwallFrames = -1;
                s_offerwallCredits = 0;
                s_runner = new GameObject("AdNetwork").AddComponent<Runner>();
            }
        }

        private class Runner : MonoBehaviour
        {
            private void Update()
            {
                List<Ad> ads = new List<Ad>(s_interstitials.Values);
                ads.AddRange(s_videos.Values);
                foreach (Ad ad in ads)
                {
                    ad.Tick();
                }

                if (s_offerwallFrames >= 0 && s_offerwallFrames-- == 0 && OfferwallClosed != null)
                {
                    OfferwallClosed();
                }
            }
        }
    }
}
