/*
 * Decides which advert or upsell popup to offer the player, and drives interstitial and
 * rewarded-video playback through the Advertising layer. Most ShouldShow checks combine profile
 * flags, remote config thresholds and play time through the shared ShouldShowUpsell timing rule.
 * GetAdType picks the first check that passes, in a fixed priority order. Start subscribes to the
 * advertising callbacks and passes them on as static events, and OnStartLevel pre-caches adverts
 * so that later availability checks can succeed. Interstitials and videos both mute audio before
 * showing and restore the saved mute flags afterwards, through the same two fields.
 */
using MelriLor.Advertising;
using UnityEngine;
using System.Collections;

    public class AdvertisingManager : MelriLor.Core.Singleton<AdvertisingManager>
    {
        private const float VIDEO_TIMEOUT_TIME = 5f;
        private const float VIDEO_REWARD_TIMEOUT = 3f;

        /// <summary>
        /// Raised only from OnVideoReady, and always with VideoReady.
        /// </summary>
        public static event System.Action<VideoAvailability> OnVideoAvailabilityChanged;

        public static event System.Action InterstitialAdvertFinishedEvent;
        public static event System.Action InterstitialAdvertReadyEvent;

        public static event System.Action VideoAdvertReadyEvent;

		/// <summary>
		/// Raised by OnVideoRewardReceived for store placement rewards, passing on the provider's
		/// reward id and amount.
		/// </summary>
		public static event System.Action<string, int> StoreVideoRewardEvent;
		/// <summary>
		/// Raised for revive placement rewards; it takes no arguments, so the reward id and amount
		/// are not passed on.
		/// </summary>
		public static event System.Action ReviveVideoRewardEvent;

        /// <summary>
        /// Play-time stamp of the last interstitial shown. float.MinValue means none has been shown
        /// since this object was created. The value is held only in memory, unlike the upsell
        /// stamps read from the profile.
        /// </summary>
        private float m_lastInterstitialTime = float.MinValue;
        private float m_lastVideoTime = float.MinValue;

        /// <summary>
        /// Mute states saved before an advert and restored after it. ShowInterstitial and MuteAudio
        /// both write these fields, so one save must be restored before the next save, or the
        /// earlier state is lost.
        /// </summary>
        private bool m_wasSFXMute;
        private bool m_wasMusicMute;

        /// <summary>
        /// Both popup fields are looked up lazily and kept once found, so the PopupManager lookup
        /// runs again only while the result is null.
        /// </summary>
        OneTimeOfferUpsellPopup m_oneTimeOfferUpsell = null;

        AcceleratorPackUpsellPopup m_acceleratorUpsell = null;

        public enum AdType
        {
            None,
            InterstitialAd,
            RateGameUpsell,
            FacebookUpsell,
            OneTimeOfferUpsell,
            PushNotificationUpsell,
            SaleUpsell,
            SaleGiftUpsell,
            ReplayKitUpsell,
            AcceleratorUpsell,
            IOSUpsell,
        }

        public enum VideoAvailability
        {
            NONE,
            FetchingVideo,
            NoVideos,
            VideoReady,
        }

		public bool IsEntitledToReward
		{
			get
			{
				return m_hasWatchedVideo;
			}
		}

        public bool IsAdReady
        {
            get
            {
                // On TV only popup upsells count, never network adverts, and NUF.Completed must
                // also be true.
                if (TVDetector.IsTV)
                {
                    return
                        Profile.PlayerProfile.NUF.Completed &&
                        (ShouldShowOneTimeOfferUpsell() ||
                        ShouldShowSaleUpsell() ||
                        ShouldShowSaleGiftUpsell() ||
                        ShouldShowAcceleratorUpsell() ||
                        ShouldShowIOSUpsell());
                }
                else
                {
                    // Off TV an interstitial counts only when timing allows one and one is loaded.
                    // The checks short-circuit at the first true. NUF completion is checked here
                    // only inside ShouldShowInterstitialAdvert.
                    return 
                        (ShouldShowInterstitialAdvert() && IsInterstitialAvailable()) ||
                        ShouldShowRateGameUpsell() ||
                        ShouldShowFacebookUpsell() ||
                        ShouldShowOneTimeOfferUpsell() ||
                        ShouldShowPushUpsell() ||
                        ShouldShowSaleUpsell() ||
                        ShouldShowSaleGiftUpsell() ||
                        ShouldShowAcceleratorUpsell() ||
                        ShouldShowIOSUpsell() ||
                        ShouldShowReplayKitUpsell();
                }
            }
        }

        /// <summary>
        /// Call at level start so adverts load before they are needed: an interstitial for the null
        /// placement if timing allows one, and a revive video when online. Does nothing on TV.
        /// </summary>
        public void OnStartLevel()
        {
            if (TVDetector.IsTV)
            {
                return;
            }

            if (ShouldShowInterstitialAdvert())
            {
                CacheInterstitial(null);
            }

            if (ShouldShowVideoAdvert())
            {
                CacheVideo("revive");
            }
        }

		/// <summary>
		/// Hooks three advertising callbacks. Destroy removes the same three, so pair each call
		/// here with one call there, or the handlers run more than once.
		/// </summary>
		public void Start()         
		{             
			Advertising.RewardedVideoRewarded += OnVideoRewardReceived;				
			Advertising.VideoReady += OnVideoReady;
			Advertising.InterstitialReady += OnInterstitialReady;
		}

		void OnVideoRewardReceived(string placementId, string rewardId, int rewardAmount)
		{
			MelriLor.Core.Log.Debug("AdvertisingManager | OnVideoRewardReceived | placementId: {0}, rewardId: {1}, rewardAmount: {2}", placementId, rewardId, rewardAmount);
			// Routes the reward by placement; ids other than store and revive are logged and
			// otherwise ignored.
			if (placementId == StorePlacement)
			{
				if (StoreVideoRewardEvent != null)
				{
					StoreVideoRewardEvent(rewardId, rewardAmount);
				}
			}
			else if (placementId == RevivePlacement)
			{
				if (ReviveVideoRewardEvent != null)
				{
					ReviveVideoRewardEvent();
				}
			}
		}
			
		public void Destroy()         
		{             
			Advertising.RewardedVideoRewarded -= OnVideoRewardReceived;         
			Advertising.VideoReady -= OnVideoReady;
			Advertising.InterstitialReady -= OnInterstitialReady;
		}

        /// <summary>
        /// Stops once the player has rated; otherwise timing follows ShouldShowUpsell with the
        /// rate-game remote config values.
        /// </summary>
        public bool ShouldShowRateGameUpsell()
        {
            if (TVDetector.IsTV)
            {
                return false;
            }

            if (Profile.PlayerProfile.GameSettings.RateGameRated)
            {
                return false;
            }

            return ShouldShowUpsell(
                Profile.PlayerProfile.GameSettings.LastTimeRateGameWasSeen,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.PlayTimeBeforeRateGameUpsell,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.MinPlayTimeBetweenRateGameUpsells);
        }

        public bool ShouldShowFacebookUpsell()
        {
            if (TVDetector.IsTV)
            {
                return false;
            }

            // Stops once the Facebook upsell has been used; otherwise timing follows
            // ShouldShowUpsell with the Facebook remote config values.
            if (Profile.PlayerProfile.GameSettings.FacebookUpsellUsed)
            {
                return false;
            }

            return ShouldShowUpsell(
                Profile.PlayerProfile.GameSettings.LastTimeFacebookUpsellWasSeen,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.PlayTimeBeforeFacebookUpsell,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.MinPlayTimeBetweenFacebookUpsells);
        }

        /// <summary>
        /// Has no TV check, so it also feeds the TV branch of IsAdReady. It requires the online
        /// service and store to be ready and the popup to populate. A failed Populate returns
        /// false, and Populate is tried again on later calls while IsInitialised is false.
        /// </summary>
        public bool ShouldShowOneTimeOfferUpsell()
        {
            if (Profile.PlayerProfile.GameSettings.HasPurchasedFirstTimeOffer)
            {
                return false;
            }

            if (!MelriLor.Core.Singleton<OnlineState>.Instance.IsPCubedOnline())
            {
                return false;
            }

            if (!MelriLor.Core.Singleton<Store>.Instance.IsStoreReady)
            {
                return false;
            }

            if (m_oneTimeOfferUpsell == null)
            {
                m_oneTimeOfferUpsell = MelriLor.Core.Singleton<PopupManager>.Instance.GetPopup<OneTimeOfferUpsellPopup>();
                
                if (m_oneTimeOfferUpsell == null)
                {
                    return false;
                }
            }

            if (!m_oneTimeOfferUpsell.IsInitialised && 
                !m_oneTimeOfferUpsell.Populate())
            {
                return false;
            }

            return ShouldShowUpsell(
                Profile.PlayerProfile.GameSettings.LastTimeFirstTimeOfferUpsellWasSeen,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.PlayTimeBeforeOneTimeOfferUpsell,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.MinPlayTimeBetweenOneTimeOfferUpsells);
        }

        public bool ShouldShowPushUpsell()
        {
            if (TVDetector.IsTV)
            {
                return false;
            }

            // Stops once the device is registered for push notifications or the incentive has been
            // received.
            if (MelriLor.Core.Singleton<FRPCubedManager>.Instance.RegisteredForPushNotifications)
            {
                return false;
            }

            if (Profile.PlayerProfile.GameSettings.PushUpsellIncentiveReceived)
            {
                return false;
            }

            return ShouldShowUpsell(
                Profile.PlayerProfile.GameSettings.LastTimePushUpsellWasSeen,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.PlayTimeBeforePushUpsell,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.MinPlayTimeBetweenPushUpsells);
        }

        public bool ShouldShowSaleUpsell()
        {
            // Sale and sale-gift upsells split on the active sale type, PriceSlashSale here and
            // BonusSale in ShouldShowSaleGiftUpsell, so at most one of them passes for a given
            // sale.
            if (!MelriLor.Core.Singleton<SaleManager>.Instance.IsOnSale)
            {
                return false;
            }

            if (MelriLor.Core.Singleton<SaleManager>.Instance.ActiveSaleType != SaleManager.SaleType.PriceSlashSale)
            {
                return false;
            }

            return ShouldShowUpsell(
                Profile.PlayerProfile.GameSettings.LastTimeSaleUpsellWasSeen,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.PlayTimeBeforeSaleUpsell,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.MinPlayTimeBetweenSaleUpsells);
        }

        public bool ShouldShowSaleGiftUpsell()
        {
            if (!MelriLor.Core.Singleton<SaleManager>.Instance.IsOnSale)
            {
                return false;
            }

            if (MelriLor.Core.Singleton<SaleManager>.Instance.ActiveSaleType != SaleManager.SaleType.BonusSale)
            {
                return false;
            }

            return ShouldShowUpsell(
                Profile.PlayerProfile.GameSettings.LastTimeSaleGiftUpsellWasSeen,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.PlayTimeBeforeSaleGiftUpsell,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.MinPlayTimeBetweenSaleGiftUpsells);
        }

        public bool ShouldShowReplayKitUpsell()
        {
            if (TVDetector.IsTV)
            {
                return false;
            }

            if (!MelriLor.Core.Singleton<MelriLor.Social.ScreenRecorder>.Instance.ReplayKitAvailable())
            {
                return false;
            }

            if (MelriLor.Core.Singleton<MelriLor.Social.ScreenRecorder>.Instance.ReplayKitEnabled())
            {
                return false;
            }

            if (Profile.PlayerProfile.GameSettings.ReplayKitUpsellAccepted)
            {
                return false;
            }

            // Shown at most three times; the count selects which remote threshold applies below.
            int upsellCount = Profile.PlayerProfile.GameSettings.ReplayKitUpsellSeenCount;

            if (upsellCount >= 3)
            {
                return false;
            }

            RemoteConfig.FRRemoteConfigSettings settings = MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings;
            // A threshold below -1 in remote config turns the whole upsell off, including stages
            // already passed. Values of -1 and above act as game counts.
            if (settings.ReplayKitRunsBeforeFirstUpsell < -1)
            {
                return false;
            }
            if (settings.ReplayKitRunsBeforeSecondUpsell < -1)
            {
                return false;
            }
            if (settings.ReplayKitRunsBeforeThirdUpsell < -1)
            {
                return false;
            }

            int totalGameCount = Profile.PlayerProfile.GameStatistics.GameCount;
            int shownAtGameCount = Profile.PlayerProfile.GameSettings.ReplayKitUpsellShownAtGame;

            // The first showing compares against the lifetime game count, and later showings count
            // games since ReplayKitUpsellShownAtGame. Example: count 1, shown at game 10, second
            // threshold 5 gives true once GameCount reaches 15.
            switch (upsellCount)
            {
                case 0:
                    if (totalGameCount >= settings.ReplayKitRunsBeforeFirstUpsell)
                    {
                        return true;
                    }
                    break;
                case 1:
                    if (totalGameCount >= (shownAtGameCount + settings.ReplayKitRunsBeforeSecondUpsell))
                    {
                        return true;
                    }
                    break;
                case 2:
                    if (totalGameCount >= (shownAtGameCount + settings.ReplayKitRunsBeforeThirdUpsell))
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }

        public bool ShouldShowAcceleratorUpsell()
        {
            // Keyed to the doubler purchase flag. Like the one-time offer, it has no TV check and
            // populates its popup lazily.
            if (Profile.PlayerProfile.GameSettings.HasPurchasedDoubler)
            {
                return false;
            }

            if (m_acceleratorUpsell == null)
            {
                m_acceleratorUpsell = MelriLor.Core.Singleton<PopupManager>.Instance.GetPopup<AcceleratorPackUpsellPopup>();

                if (m_acceleratorUpsell == null)
                {
                    return false;
                }
            }

            if (!m_acceleratorUpsell.IsInitialised &&
                !m_acceleratorUpsell.Populate())
            {
                return false;
            }

            return ShouldShowUpsell(
                Profile.PlayerProfile.GameSettings.LastTimeDoublerUpsellWasSeen,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.PlayTimeBeforeAcceleratorUpsell,
                MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.MinPlayTimeBetweenAcceleratorUpsells);
        }

        /// <summary>
        /// Returns false, so GetAdType never returns IOSUpsell and this check never makes IsAdReady
        /// true.
        /// </summary>
        public bool ShouldShowIOSUpsell()
        {
            return false;
        }

        /// <summary>
        /// Shared timing rule. Total play time must reach playTimeBeforeUpsell; the upsell then
        /// shows if it was never seen (stamp 0) or if strictly more than minTimeBetweenUpsells has
        /// passed since the stamp. Example: before 600, gap 300, last seen 800 gives false at 1000
        /// (200 is not above 300) and true at 1101.
        /// </summary>
        private bool ShouldShowUpsell(float lastUpsellTime, float playTimeBeforeUpsell, float minTimeBetweenUpsells)
        {
			float totalPlayTime = Profile.PlayerProfile.GameStatistics.TotalPlayTime;

            if (totalPlayTime < playTimeBeforeUpsell)
            {
                return false;
            }

            return lastUpsellTime == 0 || totalPlayTime - lastUpsellTime > minTimeBetweenUpsells;
        }

        /// <summary>
        /// Returns the first check that passes, in this priority: rate game, Facebook, sale, sale
        /// gift, one-time offer, accelerator, push, ReplayKit, iOS, then interstitial last. Any
        /// eligible upsell therefore wins over a network advert. Until NUF completes the result is
        /// None. TV filtering is left to the individual checks.
        /// </summary>
        public AdType GetAdType()
        {
            if (!Profile.PlayerProfile.NUF.Completed)
            {
                return AdType.None;
            }

            if (ShouldShowRateGameUpsell())
            {
                return AdType.RateGameUpsell;
            }

            if (ShouldShowFacebookUpsell())
            {
                return AdType.FacebookUpsell;
            }

            if (ShouldShowSaleUpsell())
            {
                return AdType.SaleUpsell;
            }

            if (ShouldShowSaleGiftUpsell())
            {
                return AdType.SaleGiftUpsell;
            }

            if (ShouldShowOneTimeOfferUpsell())
            {
                return AdType.OneTimeOfferUpsell;
            }

            if(ShouldShowAcceleratorUpsell())
            {
                return AdType.AcceleratorUpsell;
            }

            if (ShouldShowPushUpsell())
            {
                return AdType.PushNotificationUpsell;
            }

            if (ShouldShowReplayKitUpsell())
            {
                return AdType.ReplayKitUpsell;
            }

            if (ShouldShowIOSUpsell())
            {
                return AdType.IOSUpsell;
            }

            if (ShouldShowInterstitialAdvert() && IsInterstitialAvailable())
            {
                return AdType.InterstitialAd;
            }

            return AdType.None;
        }

        /// <summary>
        /// OnStartLevel passes null here, the same placement that IsInterstitialAvailable and
        /// ShowInterstitial query.
        /// </summary>
        public void CacheInterstitial(string placement)
        {
            Advertising.CacheInterstitial(placement);
        }

        public bool IsInterstitialAvailable()
        {
            if (TVDetector.IsTV)
            {
                return false;
            }

            // Only the null placement is checked. An ad that exists but is not in the Ready state
            // counts as unavailable.
            Interstitial ad = Advertising.GetInterstitial(null);
            if (ad == null)
            {
                MelriLor.Core.Log.Debug("MD | AdvertisingManager - IsInterstitialAvailable() FALSE - No ad found");
                return false;
            }

            string loaded = ad != null && ad.State == Interstitial.AdState.Ready ? "TRUE" : "FALSE";
            MelriLor.Core.Log.Debug("MD | AdvertisingManager - IsInterstitialAvailable() " + loaded);

            return ad != null && ad.State == Interstitial.AdState.Ready;
        }

        public bool ShouldShowInterstitialAdvert()
        {
            if (TVDetector.IsTV)
            {
                return false;
            }

            // Gate order: TV, network, profile ad opt-out, NUF, remote switch, minimum play time,
            // then the gap since the last interstitial. Each failure logs its reason.
            MelriLor.Core.Log.Debug("MD | AdvertisingManager - ShouldShowInterstitialAdvert()");
            if (MelriLor.Core.NetworkState.CurrentState != MelriLor.Core.NetworkState.Status.Online)
            {
                MelriLor.Core.Log.Debug("MD | AdvertisingManager - ShouldShowInterstitialAdvert() FALSE - not online");
                return false;
            }

            if (Profile.PlayerProfile.GameSettings.AdvertisingDisabled)
            {
                MelriLor.Core.Log.Debug("MD | AdvertisingManager - ShouldShowInterstitialAdvert() FALSE - ads disabled");
                return false;
            }

            if (!Profile.PlayerProfile.NUF.Completed)
            {
                MelriLor.Core.Log.Debug("MD | AdvertisingManager - ShouldShowInterstitialAdvert() FALSE - must complete nuf");
                return false;
            }

            // A negative remote PlayTimeBeforeInterstitialAds disables interstitials outright.
            if (MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.PlayTimeBeforeInterstitialAds < 0)
            {
                MelriLor.Core.Log.Debug("MD | AdvertisingManager - ShouldShowInterstitialAdvert() FALSE - ads disabled from remote config");
                return false;
            }

			if (Profile.PlayerProfile.GameStatistics.TotalPlayTime < MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.PlayTimeBeforeInterstitialAds)
            {
                MelriLor.Core.Log.Debug("MD | AdvertisingManager - ShouldShowInterstitialAdvert() FALSE - TotalPlaytime not enough");
                return false;
            }

            // The first interstitial since this object was created needs only the play-time
            // minimum. Later ones need strictly more than MinPlayTimeBetweenInterstitialAds of
            // play time since m_lastInterstitialTime.
            if (m_lastInterstitialTime == float.MinValue || Profile.PlayerProfile.GameStatistics.TotalPlayTime - m_lastInterstitialTime > MelriLor.Core.Singleton<RemoteConfigManager>.Instance.Settings.MinPlayTimeBetweenInterstitialAds)
            {
                MelriLor.Core.Log.Debug("MD | AdvertisingManager - ShouldShowInterstitialAdvert() TRUE");
                return true;
            }
            else
            {
                MelriLor.Core.Log.Debug("MD | AdvertisingManager - ShouldShowInterstitialAdvert() FALSE - not enough time between ads");
            }

            return false;
        }

        /// <summary>
        /// Checks only TV and whether an ad is loaded, not timing or opt-out, so callers gate with
        /// ShouldShowInterstitialAdvert or GetAdType first.
        /// </summary>
        public bool ShowInterstitial()
        {
            if (TVDetector.IsTV)
            {
                return false;
            }

            if (!IsInterstitialAvailable())
            {
                return false;
            }

            Interstitial ad = Advertising.GetInterstitial(null);

            // Attached before Show so that OnInterstitialFinished can restore audio and release
            // the ad when it ends.
            ad.Finished += OnInterstitialFinished;

            // Saves the current mute flags and silences all audio for the advert;
            // OnInterstitialFinished puts the saved flags back.
            m_wasSFXMute = MelriLor.Core.Singleton<AudioManager>.Instance.MuteSFX;
            m_wasMusicMute = MelriLor.Core.Singleton<AudioManager>.Instance.MuteMusic;
            MelriLor.Core.Singleton<AudioManager>.Instance.MuteMusic = true;
            MelriLor.Core.Singleton<AudioManager>.Instance.MuteSFX = true;

            // The cooldown stamp is set only when Show succeeds. On failure, audio and the handler
            // are reverted, so a retry starts from the same state.
            if (ad.Show())
            {
                m_lastInterstitialTime = Profile.PlayerProfile.GameStatistics.TotalPlayTime;
                return true;
            }
            else
            {
                MelriLor.Core.Singleton<AudioManager>.Instance.MuteMusic = m_wasMusicMute;
                MelriLor.Core.Singleton<AudioManager>.Instance.MuteSFX = m_wasSFXMute;
                ad.Finished -= OnInterstitialFinished;
                return false;
            }
        }

        /// <summary>
        /// Restores audio, detaches and destroys the finished ad, then notifies listeners. On TV it
        /// returns before restoring, and ShowInterstitial never shows an ad there.
        /// </summary>
        private void OnInterstitialFinished(Interstitial ad)
        {
            if (TVDetector.IsTV)
            {
                return;
            }

            MelriLor.Core.Singleton<AudioManager>.Instance.MuteMusic = m_wasMusicMute;
            MelriLor.Core.Singleton<AudioManager>.Instance.MuteSFX = m_wasSFXMute;

            if (ad != null)
            {
                ad.Finished -= OnInterstitialFinished;
                ad.Destroy();
            }

            if (InterstitialAdvertFinishedEvent != null)
            {
                InterstitialAdvertFinishedEvent();
            }
        }

        /// <summary>
        /// Forwards the layer's interstitial-ready callback to static listeners, except on TV.
        /// </summary>
        private void OnInterstitialReady()
        {
            if (TVDetector.IsTV)
            {
                return;
            }

            if (InterstitialAdvertReadyEvent != null)
            {
                InterstitialAdvertReadyEvent();
            }
        }

		/// <summary>
		/// Placement ids compared in OnVideoRewardReceived to route rewards; OnStartLevel caches
		/// the revive video using the same literal.
		/// </summary>
		public static readonly string RevivePlacement = "revive";
		public static readonly string StorePlacement = "store";

        public void CacheVideo(string placementId)
        {
            Advertising.CacheVideo(placementId);
        }

        public bool IsVideoAvailable(string placementId)
        {
            if (TVDetector.IsTV)
            {
                return false;
            }

            bool result = Advertising.IsVideoAvailable(placementId);
            MelriLor.Core.Log.Debug("MD | AdvertisingManager - IsVideoAvailable(): {0}", result);

            return result;
        }

        /// <summary>
        /// Only TV and network status matter. Unlike interstitials, rewarded videos have no
        /// play-time or opt-out gate.
        /// </summary>
        public bool ShouldShowVideoAdvert()
        {
            if (TVDetector.IsTV)
            {
                return false;
            }

            if (MelriLor.Core.NetworkState.CurrentState != MelriLor.Core.NetworkState.Status.Online)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Raises both the ready event and the availability event with VideoReady.
        /// </summary>
        private void OnVideoReady()
        {
            if (TVDetector.IsTV)
            {
                return;
            }

            if (VideoAdvertReadyEvent != null)
            {
                VideoAdvertReadyEvent();
            }
            if (OnVideoAvailabilityChanged != null) OnVideoAvailabilityChanged(VideoAvailability.VideoReady);
        }

        /// <summary>
        /// true saves the current flags and silences audio, and false restores what was saved.
        /// Calls must alternate, because a second true would save the already-muted state.
        /// </summary>
        private void MuteAudio(bool mute)
        {
            if (mute)
            {
                m_wasSFXMute = MelriLor.Core.Singleton<AudioManager>.Instance.MuteSFX;
                m_wasMusicMute = MelriLor.Core.Singleton<AudioManager>.Instance.MuteMusic;
                MelriLor.Core.Singleton<AudioManager>.Instance.MuteMusic = true;
                MelriLor.Core.Singleton<AudioManager>.Instance.MuteSFX = true;
            }
            else
            {
                MelriLor.Core.Singleton<AudioManager>.Instance.MuteMusic = m_wasMusicMute;
                MelriLor.Core.Singleton<AudioManager>.Instance.MuteSFX = m_wasSFXMute;
            }
        }

        bool m_waitingForVideoClosed = false;
        bool m_hasWatchedVideo = false;

        /// <summary>
        /// Unity coroutine for a rewarded video; run it with StartCoroutine. It returns early,
        /// without shielding input or muting, on TV or when no video is available for the
        /// placement. Otherwise it blocks input, mutes, shows the video, and polls until the video
        /// leaves the Showing state, then undoes both. The reward arrives through
        /// OnVideoRewardReceived, not from this routine.
        /// </summary>
        public IEnumerator WatchVideoRoutine(string placementId)
        {
            m_waitingForVideoClosed = true;

            if (TVDetector.IsTV)
            {
                MelriLor.Core.Log.Error("AdvertisingManager | WatchVideoRoutine | Reward videos are not available on Apple TV!");
                yield break;
            }

            if (!IsVideoAvailable(placementId))
            {
                MelriLor.Core.Log.Error("AdvertisingManager | WatchVideoRoutine | There is no video available!");
                yield break;
            }

            // Reached only after IsVideoAvailable returned true, and the result is used without a
            // null check.
            Video cachedVideo = Advertising.GetVideo(placementId);

            InputShield.Instance.Enable();

            MuteAudio(true);

            cachedVideo.Show();

            // WaitUntil evaluates once per frame; any state other than Showing ends the wait.
            yield return new WaitUntil(() => { return cachedVideo.State != Video.AdState.Showing; });
            MelriLor.Core.Log.Debug("AdvertisingManager | Finished showing video | cachedVideo.State: " + cachedVideo.State.ToString());

            MuteAudio(false);

            InputShield.Instance.Disable();
        }
    }
