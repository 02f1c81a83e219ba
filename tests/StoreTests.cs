using System.Collections.Generic;
using MelriLor.Store;
using Profile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests;

public class StoreTests : TestScene
{
    public StoreTests()
    {
        // xUnit builds a new instance for each test, so every test starts from a reset server and
        // isolated ads.
        GameServer.Reset();
        AdsTests.Isolate();
    }

    public override void Dispose()
    {
        // The approval flag is static, so it is cleared here to keep an approval from reaching the
        // next test.
        StoreManager.ApproveNextPurchase = false;
        GameServer.Reset();
        base.Dispose();
    }

    private static SkinData Skin(SkinType type)
    {
        return new SkinData(type, "Falcon", "", null, null, new Vector2(0, 0), 0);
    }

    /// <summary>The game scene in the garage, with the store opened from the HUD.</summary>
    public static StorePopup OpenStore()
    {
        GameScene.Build();
        Frames(5);
        UIController.Instance.HUD._OnButtonClick_Store();
        Frames(15);
        return PopupManager.Instance.GetPopup<StorePopup>();
    }

    private static int Handlers(System.Type type, string name, object target)
    {
        // Reads the private static delegate field behind an event and counts only the handlers
        // bound to target, so other subscribers don't affect the count; a null field means no
        // subscribers and gives 0.
        System.Delegate handlers = (System.Delegate)type.GetField(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        return handlers == null ? 0 : System.Array.FindAll(handlers.GetInvocationList(), d => d.Target == target).Length;
    }

    private static bool Active(object popup, string field)
    {
        object value = Get<object>(popup, field);
        // The field may hold a GameObject or a Component; any other value, including null, makes
        // the cast throw. Only activeSelf is checked, so an inactive parent doesn't change the
        // result.
        return (value as GameObject ?? ((Component)value).gameObject).activeSelf;
    }

    [Fact]
    public void OpeningTheStoreShowsTheNoSaleFirstTimeOfferAndTheVideoButtonOnceAVideoIsReady()
    {
        StorePopup store = OpenStore();
        Assert.True(Active(store, "m_noSaleParent"));
        Assert.False(Active(store, "m_saleParent"));
        Assert.True(Active(store, "m_firstTimeOffer"));
        Assert.False(Active(store, "m_bestDeal"));
        Assert.True(Get<Button>(Get<UIStoreProduct>(store, "m_doubler"), "m_purchaseButton").interactable);
        Assert.Equal(1, Handlers(typeof(AdvertisingManager), "VideoAdvertReadyEvent", store));

        Button watch = Get<Button[]>(store, "m_watchVideoButtons")[0];
        Assert.True(watch.interactable);   // the video cached on opening
        store._OnButtonClick_WatchVideo();
        Frames(2);
        Assert.Equal(RemoteConfigManager.Instance.Settings.VideoAdRewardValue, PlayerProfile.HardCurrency.Current);
        Assert.False(watch.interactable);   // watched: off until the next one loads
        Frames(1);
        Assert.True(watch.interactable);
    }

    [Fact]
    public void AnUnpaidPurchaseClearsTheOverlayAndShieldAndAnApprovedOneThanksAndExpiresTheOfferOrTheDoubler()
    {
        StorePopup store = OpenStore();
        UIStoreProduct offer = Get<UIStoreProduct>(store, "m_firstTimeOffer"), doubler = Get<UIStoreProduct>(store, "m_doubler");
        int coins = PlayerProfile.SoftCurrency.Current;

        offer.OnButtonPressed();
        Assert.False(Active(store, "m_loadingOverlay"));
        Assert.False(InputShield.Instance.IsEnabled);
        Assert.False(PlayerProfile.GameSettings.HasPurchasedFirstTimeOffer);
        Assert.Equal(coins, PlayerProfile.SoftCurrency.Current);

        StoreManager.ApproveNextPurchase = true;
        offer.OnButtonPressed();
        Assert.True(PlayerProfile.GameSettings.HasPurchasedFirstTimeOffer);
        // The first-time offer grants 20000 soft currency and one token.
        Assert.Equal((coins + 20000, 1), (PlayerProfile.SoftCurrency.Current, PlayerProfile.Tokens.Current));
        Assert.IsType<UIThankYouPopUp>(PopupManager.Instance.TopPopUp);
        Assert.False(Active(store, "m_firstTimeOffer"));
        Assert.True(Active(store, "m_bestDeal"));
        Assert.False(PlayerProfile.GameSettings.HasPurchasedDoubler);
        // Set again before the doubler, just as before the offer, so this purchase is approved
        // too.
        StoreManager.ApproveNextPurchase = true;
        doubler.OnButtonPressed();
        Assert.True(PlayerProfile.GameSettings.HasPurchasedDoubler);
        Assert.False(Get<Button>(doubler, "m_purchaseButton").interactable);

        Assert.Equal("kit_falcon_gold", store.GetSkinProduct(Skin(SkinType.FalconGold)).Product.Identifier);
        Assert.Null(store.GetSkinProduct(Skin(SkinType.RavenNeon)));

        Object.Destroy(store.gameObject);
        // Unity destroys objects at the end of the frame, so one frame must pass before the event
        // unsubscriptions can be checked.
        Frames(1);
        Assert.Equal((0, 0), (Handlers(typeof(Store), "PurchaseFailedEvent", store), Handlers(typeof(SaleManager), "SaleEnded", store)));
    }

    [Fact]
    public void BuyingOfflineShowsTheOfflineMessageAndBuysNothing()
    {
        StorePopup store = OpenStore();
        GameServer.Online = false;
        StoreManager.ApproveNextPurchase = true;

        Get<UIStoreProduct>(store, "m_firstTimeOffer").OnButtonPressed();
        Assert.False(PlayerProfile.GameSettings.HasPurchasedFirstTimeOffer);
        Assert.False(Active(store, "m_loadingOverlay"));
        Assert.IsType<ErrorPopup>(PopupManager.Instance.TopPopUp);
    }

    [Fact]
    public void EachKindOfSaleHasItsCardLayoutAndPanels()
    {
        AdsTests.StartSale("best_deal", "PriceSlash", "$19.99");
        StorePopup store = OpenStore();
        UIStoreProduct card = Get<UIStoreProduct>(store, "m_bestDeal"), doubler = Get<UIStoreProduct>(store, "m_doubler");
        Assert.True(card.SlashedPricesParent.activeSelf && card.BestDeal.activeSelf);
        Assert.False(card.NoSaleParent.activeSelf);
        // "$9.99" against the default "$19.99" is shown as a 50% discount.
        Assert.Equal(("50%", "$9.99", "$19.99"), (card.DiscountLabel.text, card.DiscountedPriceLabel.text, card.DefaultSalePriceLabel.text));
        Assert.True(doubler.NoSaleParent.activeSelf && doubler.BestValue.activeSelf);
        Assert.Equal("$4.99", doubler.NonSalePriceLabel.text);

        // A Bonus sale with a quantity of "0" keeps the no-sale layout.
        AdsTests.StartSale("best_deal", "Bonus", null, "0");
        card.Refresh();
        Assert.True(card.NoSaleParent.activeSelf);
        AdsTests.StartSale("best_deal", "Bonus", null, "30");
        // UpdateStore refreshes the open cards with no Refresh call on them.
        Store.Instance.UpdateStore();
        Assert.True(card.BonusShardParent.activeSelf);
        Assert.Equal("30", card.BonusQuantityLabel.text);
        Assert.True(Active(store, "m_saleParent") && Active(store, "m_bonusParent"));
        Assert.False(Active(store, "m_noSaleParent") || Active(store, "m_priceSlashParent"));

        AdsTests.StartSale("doubler", "PriceSlash", "$9.99");
        doubler.Refresh();
        Assert.True(doubler.SlashedPricesParent.activeSelf);
        // Once the doubler is bought, its card goes back to the no-sale layout even while a sale
        // runs.
        PlayerProfile.GameSettings.HasPurchasedDoubler = true;
        doubler.Refresh();
        Assert.True(doubler.NoSaleParent.activeSelf);
    }

    [Fact]
    public void TheGarageBannerFollowsTheSaleUnlessTheStoreIsOnTop()
    {
        GameScene.Build();
        Frames(5);
        GarageHUD hud = UIController.Instance.HUD;
        Assert.False(Active(hud, "m_saleBanner") || Active(hud, "m_bonusBanner"));

        AdsTests.StartSale("shards_small", "PriceSlash", "$3.99");
        Frames(1);
        Assert.True(Active(hud, "m_saleBanner"));
        AdsTests.StartSale("shards_small", "Bonus", null, "10");
        Frames(1);
        Assert.True(Active(hud, "m_bonusBanner") && !Active(hud, "m_saleBanner"));

        // With the store on top, the garage banners stay hidden.
        hud._OnButtonClick_Store();
        Frames(1);
        Assert.False(Active(hud, "m_bonusBanner"));
    }
}
