/*
 * Tests the reward side of the game: the level table and experience, raw reward codes and reward
 * JSON, leaderboard reward claims, the garage currency display and its count-ups, ad and offerwall
 * credits, currency conversion, the results reward icons and a reward tier row. The constructor
 * isolates ads through AdsTests.Isolate. Dispose clears RewardService's claimable rewards, resets
 * GameServer and restores the experience multiplier to 1. Scene-based tests build the game scene
 * and get back the garage currency display, then read its private labels through Get.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelriLor.PCubed;
using MelriLor.PCubed.Services;
using Profile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests;

public class RewardTests : TestScene
{
    public RewardTests()
    {
        AdsTests.Isolate();
    }

    public override void Dispose()
    {
        // Undoes what the tests change: claimable rewards, server state, and the 1.5 multiplier
        // set in the level test, so later tests do not inherit them.
        RewardService.Rewards.Clear();
        GameServer.Reset();
        LevelUpManager.ExperienceMultiplier = 1f;
        base.Dispose();
    }

    /// <summary>
    /// Like the inherited Make, but setup fills fields while the object is inactive. Passing
    /// activate as false keeps it inactive, which is how the icon prefab is built.
    /// </summary>
    static T Build<T>(Action<T> setup, bool activate = true) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        setup(component);
        go.SetActive(activate);
        return component;
    }

    static string Label(object target, string field)
    {
        // Text of a private Text field, read by name through Get.
        return Get<Text>(target, field).text;
    }

    /// <summary>The start's scene, in the garage.</summary>
    static GarageCurrencyDisplay Scene()
    {
        GameScene.Build();
        // Five frames let the built scene settle before the garage display is returned.
        Frames(5);
        return UIController.Instance.HUD.GarageCurrencyDisplay;
    }

    static IEnumerable<string> Sounds()
    {
        // Keys of AudioManager's private m_managed dictionary as strings. Tests use presence and
        // absence to tell whether a sound is playing.
        return Get<IDictionary>(AudioManager.Instance, "m_managed").Keys.Cast<string>();
    }

    static void Raise(Type type, string evt, params object[] args)
    {
        // Looks up a static field named evt, public or not, reads it as a delegate and invokes it
        // with args. This fires an event from outside its class, and it throws if the field is
        // missing or holds no handler.
        FieldInfo field = type.GetField(evt, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        ((Delegate)field.GetValue(null)).DynamicInvoke(args);
    }

    static GameMessage Message(string guid)
    {
        // Data holds partition 7, rank 3, score 1200 and tier 2 as longs. The claim test expects
        // rank and tier saved under Leaderboard.7 keys and shown in the reward popup.
        return new GameMessage
        {
            GUID = guid,
            Data = new Dictionary<string, object> { { "partition", 7L }, { "rank", 3L }, { "score", 1200L }, { "tier", 2L } }
        };
    }

    static void Claimable(string guid, params string[] items)
    {
        // Registers a Reward under guid with one item per JSON string, so ClaimLeaderboardRewards
        // can find it.
        Reward reward = new Reward();
        reward.Items.AddRange(items.Select(item => new Reward.Item { Data = item }));
        RewardService.Rewards[guid] = reward;
    }

    // Job 1: levels
    [Fact]
    public void LevelTableLoadsAndExperienceCarriesOverLevelsUpToTheLast()
    {
        LevelUpManager levels = Make<LevelUpManager>();
        // The loaded table has 10 levels, passes validation, gives CoinMagnet at level 2 and
        // unlocks perk slots at 4, 7 and 10.
        Assert.Equal(10, levels.MaxPossibleLevel);
        Assert.True(levels.ValidateLevelUpData());
        Assert.Equal("CoinMagnet", levels.GetRewardsFromLevel(2)[0].DataString);
        Assert.Equal(new List<int> { 4, 7, 10 }, levels.GetPerkSlotUnlockLevels());

        // 320 points leave the player at level 3 with 70 left over, so the surplus past each
        // threshold carries into the next level.
        levels.AddExperience(50 + 100 + 150 + 20);
        Assert.Equal(3, PlayerProfile.Experience.CurrentLevel);
        Assert.Equal(70, PlayerProfile.Experience.Experience);

        // A huge amount stops at the last level, level 10, and the experience is zeroed rather
        // than kept.
        levels.AddExperience(100000);
        Assert.Equal(10, PlayerProfile.Experience.CurrentLevel);
        Assert.Equal(0, PlayerProfile.Experience.Experience);
        Assert.True(levels.PlayerAtMaxLevel);

        // At a multiplier of 1.5, a distance of 250 converts to 3 experience.
        LevelUpManager.ExperienceMultiplier = 1.5f;
        Assert.Equal(3, LevelUpManager.ConvertDistanceToExperience(250));
    }

    [Fact]
    public void RewardCodesGiveTheirRewardAndNoneForZeroEmptyOrUnknown()
    {
        // The letter before the colon picks the type: P for a perk, U for a power-up, C for an
        // amount and S for a perk slot.
        GameReward perk = LevelUpManager.GenerateGameRewardFromRawData("P:ShardFinder");
        GameReward powerUp = LevelUpManager.GenerateGameRewardFromRawData("U:Magnet");
        Assert.Equal((RewardType.Perk, "ShardFinder"), (perk.Type, perk.DataString));
        Assert.Equal((RewardType.PowerUp, "Magnet"), (powerUp.Type, powerUp.DataString));
        Assert.Equal(25, LevelUpManager.GenerateGameRewardFromRawData("C:25").DataInt);
        // A C code whose amount does not parse still yields a reward, with DataInt 0.
        Assert.Equal(0, LevelUpManager.GenerateGameRewardFromRawData("C:lots").DataInt);
        Assert.Equal(RewardType.PerkSlot, LevelUpManager.GenerateGameRewardFromRawData("S:2").Type);
        // "0", empty, null, an unknown letter and unknown perk or power-up names all give null
        // instead of a reward.
        foreach (string cell in new[] { "0", "", null, "X:1", "P:NoSuchPerk", "U:NoSuchPowerUp" })
        {
            Assert.Null(LevelUpManager.GenerateGameRewardFromRawData(cell));
        }
    }

    [Fact]
    public void AGapInTheLevelNumbersFailsValidation()
    {
        LevelUpManager levels = Make<LevelUpManager>();
        // Removing the fifth row leaves a gap in the level numbers, which validation rejects.
        levels.Levels.RemoveAt(4);
        Assert.False(levels.ValidateLevelUpData());
    }

    [Fact]
    public void ResetToLevelGrantsTheEarlierRewardsAgainLeavingOutCurrencies()
    {
        GarageCurrencyDisplay display = Scene();
        // Rewards from the earlier levels are granted again, except currencies. Gems stay 0 while
        // the CoinMagnet perk, a Shield power-up and one perk slot are stored.
        Make<LevelUpManager>().ResetToLevel(5);

        Assert.Equal(0, PlayerProfile.HardCurrency.Current);
        Assert.Equal("0", Label(display, "m_gemAmountLabel"));
        Assert.True(PlayerPrefs.HasKey("Perk.CoinMagnet"));
        Assert.Equal(1, PlayerPrefs.GetInt("PowerUp.Shield", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("PerkSlots", 0));
    }

    // Job 2: experience bar
    [Fact]
    public void ExperienceBarShowsTheProfileAndFillsAcrossLevelUps()
    {
        Scene();
        LevelUpManager levels = LevelUpManager.Instance;
        ExperienceBar bar = UIController.Instance.HUD.ExperienceBar;
        // Level 2 with 30 experience fills both bars to 0.2.
        PlayerProfile.Experience.IncreaseLevel(1);
        PlayerProfile.Experience.Experience = 30;
        bar.Reset();
        Assert.Equal((0.2f, 0.2f, 2), (bar.SliderValue, bar.WhiteValue, bar.LevelValue));

        bar.InitialiseAnimation(2, 30, 370, 2, 1f);
        // Counting sound starts when the bar plays.
        levels.AddExperience(370);
        bar.Play();
        Assert.Contains(FRAudioLibrary.Instance.ExperienceCounting, Sounds());
        HashSet<int> shown = new HashSet<int>();
        bool whiteAhead = true;
        // Over 120 frames, each level shown is recorded. The white bar must never fall behind the
        // slider, except where the slider has dropped back to 0.
        for (int i = 0; i < 120; i++)
        {
            Frames(1);
            shown.Add(bar.LevelValue);
            whiteAhead &= bar.WhiteValue >= bar.SliderValue || bar.SliderValue == 0;
        }
        // The bar passes through levels 2, 3 and 4 and ends at level 4 with 50 of 250 filled. The
        // counting sound has stopped.
        Assert.Equal(new HashSet<int> { 2, 3, 4 }, shown);
        Assert.DoesNotContain(FRAudioLibrary.Instance.ExperienceCounting, Sounds());
        Assert.True(whiteAhead);
        Assert.Equal(4, bar.LevelValue);
        Assert.Equal(50f / 250f, bar.SliderValue, 3);

        // Six more levels from 4 reach the last level, where the bar resets full.
        PlayerProfile.Experience.IncreaseLevel(6);
        bar.Reset();
        Assert.Equal(1f, bar.SliderValue);
    }

    // Job 3: leaderboard rewards
    [Fact]
    public void ClaimedLeaderboardRewardsAreGrantedSavedAndShown()
    {
        GarageCurrencyDisplay display = Scene();
        Claimable("prize", "{\"softCurrency\":100,\"hardCurrency\":5,\"tokens\":2,\"perkType\":\"CoinMagnet\",\"perkAmount\":3}",
            "{\"powerUpType\":\"Shield\",\"powerUpLevel\":2,\"perkSlot\":2,\"ships\":\"Raven\",\"shipSkins\":\"RavenNeon\"}", "{\"shipSkins\":\"FalconGold\"}");
        // FalconGold is unlocked beforehand, so the third item becomes a duplicate worth gems.
        SkinRewardUtilities.GetSkinReward("FalconGold").Unlocked = true;
        GameMessage message = Message("prize");
        GameServer.Messages.Add(message);

        // The claim first shows a loading popup, and the grants land within two frames.
        RewardHandler.Instance.ClaimLeaderboardRewards("prize", message);
        Assert.IsType<LoadingPopup>(PopupManager.Instance.TopPopUp);
        Frames(2);

        // Gems are the item's 5 plus the duplicate skin's 50.
        Assert.Equal((100, 5 + 50, 2), (PlayerProfile.SoftCurrency.Current, PlayerProfile.HardCurrency.Current, PlayerProfile.Tokens.Current));
        Assert.Equal("50", Label(PopupManager.Instance.GetPopup<DuplicateSkinPopup>(), "m_valueLabel"));
        Assert.Equal(3, PlayerPrefs.GetInt("Perk.CoinMagnet", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("PowerUp.Shield", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("PerkSlots", 0));
        Assert.True(ShipManager.Instance.Ships[1].Unlocked);
        Assert.True(SkinRewardUtilities.GetSkinReward("RavenNeon").Unlocked);
        // The message is marked read and removed from the server. Rank and tier are stored under
        // its partition, 7.
        Assert.True(message.IsRead);
        Assert.Empty(GameServer.Messages);
        Assert.Equal((3, 2), (PlayerPrefs.GetInt("Leaderboard.7.Rank", 0), PlayerPrefs.GetInt("Leaderboard.7.Tier", 0)));

        UILeaderboardRewardPopup popup = Assert.IsType<UILeaderboardRewardPopup>(PopupManager.Instance.TopPopUp);
        Assert.Equal("3", Label(popup, "m_rankLabel"));
        Assert.Equal("2", Label(popup, "m_tierLabel"));

        // Closing the reward popup counts the display up to 100 coins and 5 gems. The duplicate's
        // 50 gems are added to the display only after the duplicate popup is closed.
        PopupManager.Instance.ClosePopup<UILeaderboardRewardPopup>();
        Frames(30);
        Assert.Equal("100", Label(display, "m_coinAmountLabel"));
        Assert.Equal("5", Label(display, "m_gemAmountLabel"));   // the duplicate's 50 not yet seen
        Assert.IsType<DuplicateSkinPopup>(PopupManager.Instance.TopPopUp)._OnButtonClick_Close();
        Frames(30);
        Assert.Equal("55", Label(display, "m_gemAmountLabel"));
    }

    [Fact]
    public void AClaimWithAnErrorOrAnUnparsableItemShowsTheErrorAndGrantsNothing()
    {
        Scene();
        Claimable("broken", "{\"softCurrency\":100}", "not json");

        // An unknown guid shows an error popup carrying the InvalidRewardData code.
        RewardHandler.Instance.ClaimLeaderboardRewards("unknown", Message("unknown"));
        Frames(2);
        ErrorPopup error = Assert.IsType<ErrorPopup>(PopupManager.Instance.TopPopUp);
        Assert.Equal(ErrorTypes.FRErrors[PCubedErrorType.InvalidRewardData].ErrorCode, Label(error, "m_errorCodeLabel"));

        // One bad item fails the whole claim. The 100 coins of the good item are not granted, and
        // the message stays unread.
        GameMessage message = Message("broken");
        RewardHandler.Instance.ClaimLeaderboardRewards("broken", message);
        Frames(2);
        Assert.IsType<ErrorPopup>(PopupManager.Instance.TopPopUp);
        Assert.Equal(0, PlayerProfile.SoftCurrency.Current);
        Assert.False(message.IsRead);
    }

    [Fact]
    public void ASecondClaimWhileOneIsPendingIsRefused()
    {
        Scene();
        Claimable("first", "{\"tokens\":1}");
        Claimable("second", "{\"tokens\":1}");
        // A second claim made while the first is pending is refused. Only one token arrives, and
        // the second reward stays claimable.
        RewardHandler.Instance.ClaimLeaderboardRewards("first", Message("first"));
        RewardHandler.Instance.ClaimLeaderboardRewards("second", Message("second"));
        Frames(2);
        Assert.Equal(1, PlayerProfile.Tokens.Current);
        Assert.True(RewardService.Rewards.ContainsKey("second"));
    }

    [Fact]
    public void RewardJsonGivesARewardForEachKeyAndNullForNothingOrBadJson()
    {
        // perkType with perkAmount forms one Perk reward, and powerUpType with powerUpLevel forms
        // one PowerUp. Ten types come back in this order.
        IList<GameReward> all = RewardHandler.ParseRawRewardData("{\"softCurrency\":1,\"hardCurrency\":2,\"tokens\":3,\"perkType\":\"CoinMagnet\"," +
            "\"perkAmount\":4,\"perkPack\":1,\"perkSlot\":2,\"powerUpType\":\"Shield\",\"powerUpLevel\":3,\"ships\":\"Raven\",\"shipSkins\":\"RavenNeon\",\"shipModules\":\"Wings\"}");
        Assert.Equal(new[] { RewardType.SoftCurrency, RewardType.HardCurrency, RewardType.Tokens, RewardType.Perk, RewardType.PerkPack,
            RewardType.PerkSlot, RewardType.PowerUp, RewardType.Ships, RewardType.ShipSkins, RewardType.ShipModules }, all.Select(r => r.Type));
        Assert.Equal(("CoinMagnet", 4), (all[3].DataString, all[3].DataInt));

        // Zero amounts are dropped, including a power-up at level 0, but perkPack 0 still gives a
        // PerkPack.
        IList<GameReward> zeros = RewardHandler.ParseRawRewardData("{\"softCurrency\":0,\"hardCurrency\":0,\"tokens\":0,\"perkSlot\":0,\"perkPack\":0,\"powerUpType\":\"Shield\",\"powerUpLevel\":0}");
        Assert.Equal(RewardType.PerkPack, Assert.Single(zeros).Type);

        // A numeric perkType of 1 maps to ShardFinder.
        GameReward oldPerk = Assert.Single(RewardHandler.ParseRawRewardData("{\"perkType\":1,\"perkAmount\":6}"));
        Assert.Equal(("ShardFinder", 6), (oldPerk.DataString, oldPerk.DataInt));

        // An empty object, a wrongly typed value, broken JSON, an array, an empty string and null
        // all give null.
        foreach (string json in new[] { "{}", "{\"softCurrency\":\"many\"}", "{oops", "[1,2]", "", null })
        {
            Assert.Null(RewardHandler.ParseRawRewardData(json));
        }
    }

    // Job 4: garage currency display
    [Fact]
    public void CurrencyDisplayFollowsTheProfileAndCountsRewardsUp()
    {
        GarageCurrencyDisplay display = Scene();
        // A profile increase reaches the coin label within one frame.
        PlayerProfile.SoftCurrency.Increase(150, ProfileCurrency.ChangeType.Awarded);
        Frames(1);
        Assert.Equal("150", Label(display, "m_coinAmountLabel"));

        PlayerProfile.SoftCurrency.Increase(50, ProfileCurrency.ChangeType.Awarded);
        // The coin smoother starts from the 150 shown and aims at the 200 in the profile over 0.3.
        // A null entry in the list does not stop it.
        display.ActivateRewards(new List<GameReward> { new GameReward(RewardType.SoftCurrency, 50), null, new GameReward(RewardType.Perk, "CoinMagnet", 1) });
        NumberSmoother smoother = Get<NumberSmoother>(display, "m_coinSmoother");
        Assert.Equal((150f, 200f), (smoother.Current, smoother.Target));
        Assert.Equal(0.3f, smoother.Duration, 4);
        Assert.True(Get<Animator>(display, "m_coinAnimator").GetBool("Play"));
        Assert.Equal(150.FormatCurrency(), Label(display, "m_coinAmountLabel"));
        // Partway through, the label lies strictly between 150 and 200, and it settles on 200
        // after ten more steps.
        Frames(4, 0.05f);
        int shown = int.Parse(Label(display, "m_coinAmountLabel"));
        Assert.InRange(shown, 151, 199);
        Frames(10, 0.05f);
        Assert.Equal("200", Label(display, "m_coinAmountLabel"));
    }

    [Fact]
    public void DuplicateSkinValueIsTakenOffTheGemsShownAndCounted()
    {
        GarageCurrencyDisplay display = Scene();
        // Awarding the same skin a second time gives 50 gems and records 50 as the duplicate
        // value.
        ShipManager.Instance.AwardSkins("FalconGold", 0, "test", false);
        ShipManager.Instance.AwardSkins("FalconGold", 0, "test", false);
        Assert.Equal((50, 50), (PlayerProfile.HardCurrency.Current, ShipManager.Instance.DuplicateSkinValue));

        // The profile holds 80 gems, but with the deduction on, the label shows 30.
        PlayerProfile.HardCurrency.Increase(30, ProfileCurrency.ChangeType.Awarded);
        display.DeductDuplicateSkinValue = true;
        Frames(1);
        Assert.Equal("30", Label(display, "m_gemAmountLabel"));

        // A count-up of 20 starts at the shown 30 minus 20, which is 10, and aims at 30.
        display.InitialiseCurrencyCountUp(RewardType.HardCurrency, 20, 0.2f);
        NumberSmoother smoother = Get<NumberSmoother>(display, "m_shardSmoother");
        Assert.Equal((10f, 30f), (smoother.Current, smoother.Target));
    }

    // Job 5: video and offerwall rewards
    [Fact]
    public void VideoAndOfferwallRewardsCreditGemsAndCountUpInTheGarage()
    {
        GarageCurrencyDisplay display = Scene();
        int video = RemoteConfigManager.Instance.Settings.VideoAdRewardValue;
        // The 999 passed with the event is not what is credited. The gems match the remote
        // config's video value, plus 7 from the offerwall, and the gem smoother aims at that
        // total.
        Raise(typeof(AdvertisingManager), "StoreVideoRewardEvent", "gems", 999);
        MelriLor.Advertising.Advertising.ShowOfferwall("store");
        MelriLor.Advertising.Advertising.CreditOfferwall(7);
        Assert.Equal(video + 7, PlayerProfile.HardCurrency.Current);
        Assert.Equal(video + 7f, Get<NumberSmoother>(display, "m_shardSmoother").Target);
        Frames(30);
        Assert.Equal(PlayerProfile.HardCurrency.Current.ToString(), Label(display, "m_gemAmountLabel"));
    }

    // Job 6: currency conversion
    [Fact]
    public void ConvertButtonConvertsHardToSoftOnlyWhenAffordable()
    {
        UICurrencyConvertButton button = StoreTests.OpenStore().GetComponentInChildren<UICurrencyConvertButton>();
        GarageCurrencyDisplay display = UIController.Instance.HUD.GarageCurrencyDisplay;
        // One conversion trades 10 gems for 1000 coins.
        Assert.Equal((10.FormatCurrency(), 1000.FormatCurrency()), (button.HardText.text, button.SoftText.text));

        // With only 5 gems nothing converts, and the can't-afford sound plays.
        PlayerProfile.HardCurrency.Increase(5, ProfileCurrency.ChangeType.Awarded);
        button._OnButtonClick_Convert();
        Assert.Equal((5, 0), (PlayerProfile.HardCurrency.Current, PlayerProfile.SoftCurrency.Current));
        Assert.Contains(FRAudioLibrary.Instance.CantAfford, Sounds());

        // With 25 gems one conversion leaves 15 gems and 1000 coins, and the display catches up
        // within 30 frames.
        PlayerProfile.HardCurrency.Increase(20, ProfileCurrency.ChangeType.Awarded);
        button._OnButtonClick_Convert();
        Assert.Equal((15, 1000), (PlayerProfile.HardCurrency.Current, PlayerProfile.SoftCurrency.Current));
        Frames(30);
        Assert.Equal(1000.ToString("N0"), Label(display, "m_coinAmountLabel"));
        Assert.Equal("15", Label(display, "m_gemAmountLabel"));
    }

    // Job 7: results rewards
    [Fact]
    public void ResultsShowTheNextLevelsLastRewardReusingPooledIcons()
    {
        LevelUpManager levels = Make<LevelUpManager>();
        // The prefab is kept inactive, and both prefab slots of the group point at it.
        UIRewardIcon prefab = Build<UIRewardIcon>(i =>
        {
            i.Icon = Make<Image>("icon", i.transform);
            i.GlowIcon = Make<Image>("glow", i.transform);
            i.Description = Make<Text>("text", i.transform);
        }, false);
        UIResultsRewardGroup group = Make<UIResultsRewardGroup>();
        group.RewardIconPrefab = prefab;
        group.CurrencyRewardIconPrefab = prefab;
        group.CurrencyIcons = new CurrencyIcons { Premium = Resources.Load<Sprite>("currency_premium") };

        // Level 2's CoinMagnet reward shows the perk sprite, its glow sprite and the localised
        // name.
        group.Initialise(levels.GetRewardsFromLevel(2));
        UIRewardIcon icon = group.GetComponentInChildren<UIRewardIcon>();
        Assert.False(group.IsCurrencyOnly);
        Assert.Equal("perk_coinmagnet", icon.Icon.sprite.name);
        Assert.Equal("perk_coinmagnet_glow", icon.GlowIcon.sprite.name);
        Assert.Equal(UILocalise.GetLocalizedString("Coin Magnet"), icon.Description.text);

        // Level 3 is currency only. The same icon instance is reused and shows the premium sprite
        // with 10 formatted.
        group.Initialise(levels.GetRewardsFromLevel(3));
        Assert.True(group.IsCurrencyOnly);
        Assert.Same(icon, group.GetComponentInChildren<UIRewardIcon>());
        Assert.Equal(("currency_premium", 10.FormatCurrency()), (icon.Icon.sprite.name, icon.Description.text));

        // For level 4 the pooled icon is destroyed within a frame. Unity's overloaded == reports a
        // destroyed object as null.
        group.Initialise(levels.GetRewardsFromLevel(4));
        Frames(1);
        Assert.True(icon == null);
    }

    // Job 8: a reward tier's row
    [Fact]
    public void RewardTierRowShowsWhatTheTierGivesAndHidesTheRest()
    {
        UIRewardTier row = Build<UIRewardTier>(r =>
        {
            r.CurrentTier = new GameObject("current");
            r.RankingRange = Make<Text>("ranks", r.transform);
            r.SoftCurrency = Make<Text>("coins", r.transform);
            r.HardCurrency = Make<Text>("gems", r.transform);
            r.Tokens = Make<Text>("tokens", r.transform).gameObject;
            r.Perks = new GameObject("perks");
            r.SkinIcon = Make<UISkinReward>("skin", r.transform);
            r.SkinIcon.Icon = Make<Image>("icon", r.SkinIcon.transform);
            r.SkinIcon.Description = Make<Text>("name", r.SkinIcon.transform);
        });
        RewardTier tier = new RewardTier(2, 4, 10, new List<GameReward> { new GameReward(RewardType.SoftCurrency, 500),
            new GameReward(RewardType.HardCurrency, 0), new GameReward(RewardType.Tokens, 3), new GameReward(RewardType.ShipSkins, "RavenNeon") });

        // The ranking label joins the tier's rank range as "4 - 10".
        row.UpdateInfo(tier, true);
        Assert.Equal("4 - 10", row.RankingRange.text);
        Assert.Equal(500.FormatCurrency(), row.SoftCurrency.text);
        // Only nonzero currencies are shown, so gems at 0 are hidden. No perk is in the tier, so
        // the perk row is hidden too.
        Assert.Equal((true, false, true, false), (row.SoftCurrency.gameObject.activeSelf, row.HardCurrency.gameObject.activeSelf,
            row.Tokens.activeSelf, row.Perks.activeSelf));
        Assert.True(row.SkinIcon.gameObject.activeSelf);
        // The skin icon uses the sprite loaded into the RavenNeon prize icon, along with its
        // localised name.
        ResourcesObject prize = SkinRewardUtilities.GetSkinReward("RavenNeon").PrizeIcon;
        Assert.Same(row.SkinIcon.Icon.sprite, Get<Sprite>(prize, "m_asset"));
        Assert.Equal(UILocalise.GetLocalizedString("Neon Raven"), row.SkinIcon.Description.text);

        // Unloading clears the prize icon's loaded asset.
        row.UnloadResources();
        Assert.Null(Get<UnityEngine.Object>(prize, "m_asset"));
    }
}
