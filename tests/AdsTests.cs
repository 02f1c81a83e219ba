/*
 * Exercises the advertising layer: which upsell or ad the manager picks and in what order, the
 * play-time and game-count gates behind each one, interstitial and rewarded-video playback with
 * their audio muting and input shield, native ad campaigns, and the garage ad view. The
 * constructor runs before every test. It clears handlers left on the ad backend's static delegates
 * and resets the server. It then pushes every play-time threshold out of reach, so nothing is due
 * until a test lowers a threshold. Tests then write remote-config settings and player-profile
 * fields directly and call Frames to advance the scene between steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using MelriLor.Advertising;
using MelriLor.Core;
using MelriLor.PCubed;
using MelriLor.Store;
using Profile;
using RemoteConfig;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using AdType = AdvertisingManager.AdType;

namespace Tests;

/// <summary>
/// xUnit makes a new instance for each [Fact], so the constructor's isolation and baseline apply to
/// every test separately.
/// </summary>
public class AdsTests : TestScene
{
    /// <summary>
    /// The manager singleton under test, fetched after the server reset so it reflects this test's
    /// fresh state.
    /// </summary>
    private readonly AdvertisingManager m_ads;
    /// <summary>
    /// The live remote-config settings object: tests write thresholds into it, and the manager's
    /// answers change with them, as the timing tests show.
    /// </summary>
    private readonly FRRemoteConfigSettings m_settings;

    public AdsTests()
    {
        // Clearing comes first, so any handler the manager attaches when it is fetched below is
        // not wiped along with the stale ones.
        Isolate();
        GameServer.Reset();   // online
        m_ads = AdvertisingManager.Instance;
        m_settings = RemoteConfigManager.Instance.Settings;
        // At 1e9 seconds every PlayTimeBefore threshold is out of reach. Completed NUF and 1000 s
        // of play are the baseline the tests count from; for example, a rate threshold of 1001
        // becomes due after one more second of running.
        PlayTimesBeforeUpsells(1e9f);
        PlayerProfile.NUF.Completed = true;
        PlayerProfile.GameStatistics.TotalPlayTime = 1000;
    }

    /// <summary>
    /// Matches every public FRRemoteConfigSettings field whose name starts with PlayTimeBefore, so
    /// a newly added threshold is covered without listing it; SetValue throws if such a field is
    /// not a float.
    /// </summary>
    private void PlayTimesBeforeUpsells(float seconds)
    {
        foreach (FieldInfo field in typeof(FRRemoteConfigSettings).GetFields())
        {
            if (field.Name.StartsWith("PlayTimeBefore")) field.SetValue(m_settings, seconds);
        }
    }

    /// <summary>
    /// Drops the ad stand-in's handlers from earlier tests' AdvertisingManagers: they unsubscribe only in their
    /// plain Destroy(), which nothing calls, so a reset leaves them and each reward would arrive once per test.
    /// </summary>
    public static void Isolate()
    {
        // Only static non-public delegate fields are nulled, which is where field-like events keep
        // their handlers; public members and instance state are left alone.
        foreach (FieldInfo field in typeof(Advertising).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
        {
            if (typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(null, null);
        }
    }

    /// <summary>Sets a catalogue product on sale and lets the sale manager read it.</summary>
    public static void StartSale(string productId, string saleType, string defaultPrice = null, string bonusShards = null)
    {
        // Find returns null for an unknown id, so a bad productId throws here; the dictionary
        // edited is the live catalogue entry's own.
        Dictionary<string, string> properties = StoreManager.Instance.Catalogue.Products.Find(p => p.Identifier == productId).Properties;
        properties["SaleType"] = saleType;
        // A null argument leaves the existing value in place, so a price set by an earlier call
        // carries over into a later sale.
        if (defaultPrice != null) properties["DefaultPrice"] = defaultPrice;
        if (bonusShards != null) properties["BonusShards"] = bonusShards;
        SaleManager.Instance.Touch();
    }

    private static GameMessage CampaignMessage(string guid)
    {
        // The payload URL points at the Data/AdCampaign folder three directories above the test
        // binaries. Tests reuse a GUID to check how duplicates and expiries are handled.
        return new GameMessage
        {
            GUID = guid,
            HasPayload = true,
            PayloadDescription = new PayloadDescription { Url = "file://" + Path.GetFullPath(AppContext.BaseDirectory + "../../../Data/AdCampaign"), Version = 1 },
            Data = new Dictionary<string, object>(),
        };
    }

    /// <summary>
    /// Walks the full priority chain: each upsell is offered only until its condition is satisfied,
    /// and the interstitial comes last.
    /// </summary>
    [Fact]
    public void NothingBeforeTheNewUserFlowThenTheUpsellsInOrderThenAnInterstitialAndOnTVOnlyTheStoreUpsells()
    {
        GameScene.Build();   // the offers' popups and their cards
        Frames(5);
        PlayTimesBeforeUpsells(10);
        // With zero runs needed and a supported recorder, the ReplayKit upsell is due at once and
        // takes its place in the chain.
        m_settings.ReplayKitRunsBeforeFirstUpsell = 0;
        MelriLor.Social.ScreenRecorder.Instance.Supported = true;
        // A PriceSlash sale with a default price qualifies the sale upsell; the loop later
        // switches it to a Bonus sale with shards, after which the chain moves on to the sale
        // gift.
        StartSale("best_deal", "PriceSlash", "$19.99");
        // With NUF incomplete nothing is offered, even though upsells are otherwise due.
        PlayerProfile.NUF.Completed = false;
        Assert.Equal(AdType.None, m_ads.GetAdType());
        PlayerProfile.NUF.Completed = true;
        // On TV the rate and Facebook upsells that lead the chain are skipped, and the first store
        // upsell is picked.
        TVDetector.IsTV = true;
        Assert.Equal(AdType.SaleUpsell, m_ads.GetAdType());
        TVDetector.IsTV = false;

        ProfileGameSettings settings = PlayerProfile.GameSettings;
        // Each pair is the type expected next and the action that satisfies it, so after done()
        // the manager must move to the following entry. The final None entry also asserts that no
        // ad is ready, then caches an interstitial.
        foreach ((AdType type, Action done) in new (AdType, Action)[]
        {
            (AdType.RateGameUpsell, () => settings.RateGameRated = true),
            (AdType.FacebookUpsell, () => settings.FacebookUpsellUsed = true),
            (AdType.SaleUpsell, () => StartSale("best_deal", "Bonus", null, "30")),
            (AdType.SaleGiftUpsell, () => settings.LastTimeSaleGiftUpsellWasSeen = 999),
            (AdType.OneTimeOfferUpsell, () => settings.HasPurchasedFirstTimeOffer = true),
            (AdType.AcceleratorUpsell, () => settings.HasPurchasedDoubler = true),
            (AdType.PushNotificationUpsell, () => settings.PushUpsellIncentiveReceived = true),
            (AdType.ReplayKitUpsell, () => settings.ReplayKitUpsellAccepted = true),
            (AdType.None, () => m_ads.CacheInterstitial(null)),
        })
        {
            Assert.Equal(type, m_ads.GetAdType());
            Assert.Equal(type != AdType.None, m_ads.IsAdReady);
            done();
        }
        // The cached interstitial is ready only a frame after caching; once every upsell is spent,
        // it is the fallback.
        Frames(1);
        Assert.Equal(AdType.InterstitialAd, m_ads.GetAdType());
        Assert.True(m_ads.IsAdReady);
    }

    [Fact]
    public void AfterAGameTheInterstitialScreenOpensTheChosenUpsellOrShowsTheAdThenGoesToTheGarage()
    {
        Game game = GameScene.Build();
        Frames(5);
        UITransitioner transitioner = UIController.Instance.Transitioner;
        InterstitialAdScreen screen = UIController.Instance.InterstitialAdScreen;
        void AfterGame() => transitioner.Transition(UITransitioner.TransitionType.Immediate, transitioner.CurrentScreen, screen);
        m_settings.PlayTimeBeforeRateGameUpsell = 1001;   // due once a run adds a second
        // Ninety running frames, a crash and 120 results frames add roughly one to two seconds to
        // the 1000 s baseline. The 1001–1003 range allows for frame timing.
        HangarController.Instance.StartRun();
        Frames(90);
        game.SetState(Game.GameState.Crash);
        Frames(120);
        float played = PlayerProfile.GameStatistics.TotalPlayTime;
        Assert.InRange(played, 1001f, 1003f);
        // Continuing from results goes to the interstitial screen, which opens the due rate popup
        // and records the play time it was seen at.
        UIController.Instance.ResultsScreen._OnButtonClick_Continue();
        Assert.Same(screen, transitioner.CurrentScreen);
        Frames(15);
        Assert.IsType<RateGamePopup>(PopupManager.Instance.TopPopUp);
        Assert.Equal(played, PlayerProfile.GameSettings.LastTimeRateGameWasSeen);
        PopupManager.Instance.GetPopup<RateGamePopup>()._OnButtonClick_Close();
        Frames(15);
        Assert.Same(UIController.Instance.GarageScreen, transitioner.CurrentScreen);

        // Second phase: no upsell is due and an interstitial is ready. A new game count makes the
        // screen show the ad, with music muted until it finishes, and then go on to the garage.
        m_settings.PlayTimeBeforeInterstitialAds = 10;
        m_ads.CacheInterstitial(null);
        Frames(1);
        PlayerProfile.GameStatistics.GameCount = 2;
        AfterGame();
        Assert.True(AudioManager.Instance.MuteMusic);
        Frames(3);
        Assert.False(AudioManager.Instance.MuteMusic);
        Assert.Same(UIController.Instance.GarageScreen, transitioner.CurrentScreen);

        AfterGame();
        Assert.Same(screen, transitioner.CurrentScreen);   // no game since: it stays
        // Raising the count to 3 counts as a new game, so the screen leaves for the garage within
        // two frames.
        PlayerProfile.GameStatistics.GameCount = 3;
        AfterGame();
        Frames(2);
        Assert.Same(UIController.Instance.GarageScreen, transitioner.CurrentScreen);
    }

    [Fact]
    public void UpsellTimingNeedsThePlayTimeThenAStrictGapSinceLastSeen()
    {
        // Worked numbers: with a threshold of 600, a play time of 599 fails and 600 passes, so the
        // first check is inclusive. After being seen at 1000 with a 1800 gap, 2800 is exactly the
        // gap and fails, while 2801 passes, so the gap check is strict.
        m_settings.PlayTimeBeforeRateGameUpsell = 600;
        m_settings.MinPlayTimeBetweenRateGameUpsells = 1800;
        PlayerProfile.GameStatistics.TotalPlayTime = 599;
        Assert.False(m_ads.ShouldShowRateGameUpsell());
        PlayerProfile.GameStatistics.TotalPlayTime = 600;
        Assert.True(m_ads.ShouldShowRateGameUpsell());   // never seen

        PlayerProfile.GameSettings.LastTimeRateGameWasSeen = 1000;
        PlayerProfile.GameStatistics.TotalPlayTime = 2800;
        Assert.False(m_ads.ShouldShowRateGameUpsell());
        PlayerProfile.GameStatistics.TotalPlayTime = 2801;
        Assert.True(m_ads.ShouldShowRateGameUpsell());
    }

    [Fact]
    public void ReplayKitShowsAtMostThreeTimesSpacedInGamesAndABelowMinusOneCountTurnsItOff()
    {
        // First showing at game 2 with two runs needed. After one sighting at game 10 with a
        // five-game gap, game 14 fails and game 15 passes.
        MelriLor.Social.ScreenRecorder.Instance.Supported = true;
        m_settings.ReplayKitRunsBeforeFirstUpsell = 2;
        m_settings.ReplayKitRunsBeforeSecondUpsell = 5;
        m_settings.ReplayKitRunsBeforeThirdUpsell = -1;
        PlayerProfile.GameStatistics.GameCount = 1;
        Assert.False(m_ads.ShouldShowReplayKitUpsell());
        PlayerProfile.GameStatistics.GameCount = 2;
        Assert.True(m_ads.ShouldShowReplayKitUpsell());

        PlayerProfile.GameSettings.ReplayKitUpsellSeenCount = 1;
        PlayerProfile.GameSettings.ReplayKitUpsellShownAtGame = 10;
        PlayerProfile.GameStatistics.GameCount = 14;
        Assert.False(m_ads.ShouldShowReplayKitUpsell());
        PlayerProfile.GameStatistics.GameCount = 15;
        Assert.True(m_ads.ShouldShowReplayKitUpsell());
        // A third-upsell setting of -1 still allows the third showing, but three sightings are the
        // cap; -2 switches the upsell off even with none seen.
        PlayerProfile.GameSettings.ReplayKitUpsellSeenCount = 2;
        Assert.True(m_ads.ShouldShowReplayKitUpsell());
        PlayerProfile.GameSettings.ReplayKitUpsellSeenCount = 3;
        Assert.False(m_ads.ShouldShowReplayKitUpsell());

        PlayerProfile.GameSettings.ReplayKitUpsellSeenCount = 0;
        m_settings.ReplayKitRunsBeforeThirdUpsell = -2;
        Assert.False(m_ads.ShouldShowReplayKitUpsell());
    }

    [Fact]
    public void AnInterstitialMutesAudioUntilItFinishesAndStartsTheGapAndAFailedShowRestoresIt()
    {
        m_settings.PlayTimeBeforeInterstitialAds = 10;
        m_settings.MinPlayTimeBetweenInterstitialAds = 300;
        bool ready = false, finished = false;
        AdvertisingManager.InterstitialAdvertReadyEvent += () => ready = true;
        AdvertisingManager.InterstitialAdvertFinishedEvent += () => finished = true;
        // The event flags are set by the static events, which Isolate clears before the next test.
        Assert.True(m_ads.ShouldShowInterstitialAdvert());   // none shown yet: no gap
        m_ads.CacheInterstitial(null);
        // The store video is cached now so that it can be shown later to occupy the screen.
        m_ads.CacheVideo(AdvertisingManager.StorePlacement);
        Frames(1);
        Assert.True(ready);

        Assert.True(m_ads.ShowInterstitial());
        Assert.True(AudioManager.Instance.MuteMusic && AudioManager.Instance.MuteSFX);
        // Right after the show, the gap already applies, so another interstitial is not due.
        Assert.False(m_ads.ShouldShowInterstitialAdvert());
        Frames(3);
        Assert.True(finished);
        Assert.False(AudioManager.Instance.MuteMusic || AudioManager.Instance.MuteSFX);
        // A finished interstitial is no longer held by the ad backend.
        Assert.Null(Advertising.GetInterstitial(null));
        // 1301 = 1000 baseline + 300 gap + 1, just past the strict minimum gap counted from the
        // show at 1000.
        PlayerProfile.GameStatistics.TotalPlayTime = 1301;
        Assert.True(m_ads.ShouldShowInterstitialAdvert());
        // A negative first-ad threshold disables interstitials whatever the gap.
        m_settings.PlayTimeBeforeInterstitialAds = -1;
        Assert.False(m_ads.ShouldShowInterstitialAdvert());

        m_ads.CacheInterstitial(null);
        Frames(1);
        // With another ad on screen, ShowInterstitial refuses and must leave audio unmuted.
        Advertising.GetVideo(AdvertisingManager.StorePlacement).Show();   // another ad is on screen
        Assert.False(m_ads.ShowInterstitial());
        Assert.False(AudioManager.Instance.MuteMusic || AudioManager.Instance.MuteSFX);
    }

    [Fact]
    public void ARewardedVideoShieldsAndMutesWhileShowingAndItsRewardReachesItsPlacement()
    {
        var changes = new List<AdvertisingManager.VideoAvailability>();
        string storeReward = null;
        int revives = 0;
        AdvertisingManager.OnVideoAvailabilityChanged += changes.Add;
        AdvertisingManager.StoreVideoRewardEvent += (id, amount) => storeReward = id;
        AdvertisingManager.ReviveVideoRewardEvent += () => revives++;

        // The shield must exist, because the watch routine raises it.
        Make<InputShield>();
        string store = AdvertisingManager.StorePlacement, revive = AdvertisingManager.RevivePlacement;
        m_ads.CacheVideo(store);
        // A video becomes available only a frame after caching, and caching the store placement
        // does nothing for the revive placement.
        Assert.False(m_ads.IsVideoAvailable(store));
        Frames(1);
        Assert.True(m_ads.IsVideoAvailable(store));
        Assert.False(m_ads.IsVideoAvailable(revive));
        Assert.Contains(AdvertisingManager.VideoAvailability.VideoReady, changes);

        // The routine raises the shield and mutes music before its first yield. After the video
        // finishes it restores both, fires the store reward with the video's reward id, and leaves
        // no store video cached.
        m_ads.StartCoroutine(m_ads.WatchVideoRoutine(store));
        Assert.True(InputShield.Instance.IsEnabled);
        Assert.True(AudioManager.Instance.MuteMusic);
        Frames(4);
        Assert.False(InputShield.Instance.IsEnabled);
        Assert.False(AudioManager.Instance.MuteMusic);
        Assert.Equal(Video.RewardId, storeReward);
        Assert.False(m_ads.IsVideoAvailable(store));

        // The revive placement has its own reward event, and it fires exactly once per watched
        // video.
        m_ads.CacheVideo(revive);
        Frames(1);
        m_ads.StartCoroutine(m_ads.WatchVideoRoutine(revive));
        Frames(4);
        Assert.Equal(1, revives);
    }

    [Fact]
    public void ACampaignMessageDownloadsItsBundleOneAtATimeAndExpires()
    {
        NativeAdManager manager = NativeAdManager.Instance;
        int ready = 0, expired = 0;
        NativeAdManager.CampaignReady += () => ready++;
        NativeAdManager.CampaignExpired += () => expired++;
        // Before any campaign, GetAds returns null rather than an empty list.
        Assert.Null(manager.GetAds(NativeAdLocation.Garage));

        // The repeated "a" is dropped, so two bundles are queued. One frame brings in the first
        // (campaign id 1, two garage ads and one inbox ad), and the next two frames bring the
        // second, doubling the garage ads to four.
        manager.ReceivedAdCampaignMessage(CampaignMessage("a"));
        manager.ReceivedAdCampaignMessage(CampaignMessage("b"));
        manager.ReceivedAdCampaignMessage(CampaignMessage("a"));   // repeated: dropped
        Frames(1);
        Assert.Equal(1, manager.AdCampaignId);
        Assert.Equal(2, manager.GetAds(NativeAdLocation.Garage).Count);
        Assert.Single(manager.GetAds(NativeAdLocation.Inbox));
        Frames(2);
        Assert.Equal(2, ready);
        Assert.Equal(4, manager.GetAds(NativeAdLocation.Garage).Count);
        Assert.Null(manager.GetAds(NativeAdLocation.None));

        // Expiring the same GUID twice raises CampaignExpired twice. The campaign id reaches 4 and
        // two garage ads remain.
        manager.AdCampaignMessageExpired(CampaignMessage("a"));
        manager.AdCampaignMessageExpired(CampaignMessage("a"));
        Assert.Equal(2, expired);
        Assert.Equal(4, manager.AdCampaignId);
        Assert.Equal(2, manager.GetAds(NativeAdLocation.Garage).Count);
    }

    [Fact]
    public void TheConvertersMapNamesInAnyCaseAndDefinedNumbersElseNone()
    {
        // Names match whatever their case; numbers map only to defined values (2 is Inbox);
        // unknown numbers such as 9 or -1 and unknown names give None.
        Assert.Equal(NativeAdLocation.Garage, NativeAdLocations.Convert("gARAGE"));
        Assert.Equal(NativeAdLocation.Inbox, NativeAdLocations.Convert(2));
        Assert.Equal(NativeAdLocation.None, NativeAdLocations.Convert(9));
        Assert.Equal(NativeAdLocation.None, NativeAdLocations.Convert("lobby"));
        Assert.Equal(NativeAdSize.Large, NativeAdSizes.Convert("large"));
        Assert.Equal(NativeAdSize.None, NativeAdSizes.Convert(-1));
    }

    /// <summary>The game scene in the garage, and the garage's native ad view.</summary>
    private static UINativeAd GarageAdView()
    {
        // Five frames let the scene's UI finish building before the view is looked up; the true
        // argument also finds it while it is inactive.
        GameScene.Build();
        Frames(5);
        return UIController.Instance.GarageScreen.GetComponentInChildren<UINativeAd>(true);
    }

    [Fact]
    public void AnAdViewLocalisesFromTheServerUpdateTheTableTheEnglishUpdateThenTheKeyAndItsButtonFollowsTheLink()
    {
        // The language is stored before the scene is built, so the view localises in French.
        PlayerPrefs.SetString(Data.StringTableData.LanguageKey, "French");
        UINativeAd view = GarageAdView();
        NativeAd ad = Resources.Load<NativeAd>("NativeAds/LocalAd");
        Set(ad, "m_localisedStringUpdates", new List<LocalisedStringUpdate>
        {
            new LocalisedStringUpdate { Language = "French", Key = "ID_AD_GARAGE_TITLE", Value = "Titre du serveur" },
            new LocalisedStringUpdate { Language = "english", Key = "ID_AD_GARAGE_BUTTON", Value = "Shop now" },
        });

        // The title takes the French server update; the body comes from the French string table.
        // The button has no French update, so the English update wins, with its language matched
        // regardless of case.
        view.Populate(ad);
        Assert.Equal("Titre du serveur", Get<Text>(view, "m_title").text);
        Assert.Equal("Pilotez les nouveaux vaisseaux", Get<Text>(view, "m_text").text);
        Assert.Equal("Shop now", Get<Text>(view, "m_buttonTitle").text);
        Assert.True(view.gameObject.activeSelf && Get<Button>(view, "m_button").gameObject.activeSelf);
        view._OnClick();   // game://store
        Assert.IsType<StorePopup>(PopupManager.Instance.TopPopUp);
        // A key with no update and no table entry is shown as the key itself.
        Set(ad, "m_title", "ID_NOWHERE");
        view.Populate(ad);
        Assert.Equal("ID_NOWHERE", Get<Text>(view, "m_title").text);

        Parameters.IsTablet = true;   // no Medium image: hidden
        Set(view, "m_tabletSize", NativeAdSize.Medium);
        view.Populate(ad);
        // IsTablet is put back right after Populate, so later steps and tests see the phone
        // layout.
        Parameters.IsTablet = false;
        Assert.False(view.gameObject.activeSelf);
    }

    [Fact]
    public void TheGarageShowsTheBundledAdUntilACampaignArrivesThenRotatesItsAdsUntilItExpires()
    {
        // With one second between native ads, each run of ten 0.11 s frames (1.1 s) advances the
        // rotation by one ad.
        m_settings.TimeBetweenNativeAds = 1;
        UINativeAd view = GarageAdView();
        Text title = Get<Text>(view, "m_title"), text = Get<Text>(view, "m_text");
        Assert.Equal("Race the new ships today", text.text);
        Assert.True(view.gameObject.activeInHierarchy);

        NativeAdManager.Instance.ReceivedAdCampaignMessage(CampaignMessage("a"));
        Frames(1);
        Assert.Equal("Server text", text.text);
        Frames(10, 0.11f);
        Assert.Equal("Second garage ad", title.text);
        Frames(10, 0.11f);
        Assert.Equal("New ships!", title.text);

        // Once the campaign expires, the view falls back to the bundled ad within a frame.
        NativeAdManager.Instance.AdCampaignMessageExpired(CampaignMessage("a"));
        Frames(1);
        Assert.Equal("Race the new ships today", text.text);
    }

    [Fact]
    public void PushUpsellAcceptRegisters()
    {
        GameScene.Build();
        PopupManager.Instance.OpenPopup<PushNotificationUpsellPopup>(false);
        PopupManager.Instance.GetPopup<PushNotificationUpsellPopup>()._OnButtonClick_Accept();
        // 2e9 s is far past the 1e9 baseline threshold, so only the accepted state can keep the
        // push upsell from being due.
        PlayerProfile.GameStatistics.TotalPlayTime = 2e9f;
        Assert.False(m_ads.ShouldShowPushUpsell());
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        GameScene.Build();
        PopupManager.Instance.OpenPopup<RateGamePopup>(false);
        var log = new List<string>();
        // EngineHost reports engine calls such as OpenURL as log lines, which the list collects.
        EngineHost.LogMessage += log.Add;
        PopupManager.Instance.GetPopup<RateGamePopup>()._OnButtonClick_Rate();
        Assert.Contains("Application.OpenURL: https://apps.apple.com/app/id000000000", log);
    }
}
