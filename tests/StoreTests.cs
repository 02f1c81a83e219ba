using System.Collections.Generic;
using MelriLor.Store;
using Profile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StoreTests : TestScene
    {
        public StoreTests()
        {
            GameServer.Reset();
        }

        public override void Dispose()
        {
            StoreManager.ApproveNextPurchase = false;
            base.Dispose();
        }

        private static UIStoreProduct Card(string productId, Transform parent)
        {
            GameObject go = new GameObject(productId);
            go.transform.SetParent(parent, false);
            go.SetActive(false);
            UIStoreProduct card = go.AddComponent<UIStoreProduct>();
            card.ProductID = productId;
            Set(card, "m_purchaseButton", Make<Button>("Buy", go.transform));
            card.NoSaleParent = new GameObject("NoSale");
            card.SlashedPricesParent = new GameObject("Slashed");
            card.BonusShardParent = new GameObject("Bonus");
            card.BestDeal = new GameObject("BestDeal");
            card.BestValue = new GameObject("BestValue");
            card.NonSalePriceLabel = Make<Text>("Price", go.transform);
            card.DiscountLabel = Make<Text>("Discount", go.transform);
            card.DiscountedPriceLabel = Make<Text>("Discounted", go.transform);
            card.BonusQuantityLabel = Make<Text>("BonusQuantity", go.transform);
            go.SetActive(true);
            return card;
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

        private static bool Active(object popup, string field)
        {
            return Get<GameObject>(popup, field).activeSelf;
        }

        [Fact]
        public void OpeningTheStoreShowsTheNoSaleFirstTimeOfferAndTheVideoButtonOnceAVideoIsReady()
        {
            StorePopup store = OpenStore();
            UIStoreProduct offer = Get<UIStoreProduct>(store, "m_firstTimeOffer");
            Assert.True(Active(store, "m_noSaleParent"));
            Assert.False(Active(store, "m_saleParent"));
            Assert.True(offer.gameObject.activeSelf);
            Assert.False(Get<UIStoreProduct>(store, "m_bestDeal").gameObject.activeSelf);
            Assert.True(Get<Button>(Get<UIStoreProduct>(store, "m_doubler"), "m_purchaseButton").interactable);

            Button watch = Get<Button[]>(store, "m_watchVideoButtons")[0];
            Assert.False(watch.interactable);
            Frames(2);
            Assert.True(watch.interactable);
        }

        [Fact]
        public void AnUnpaidPurchaseClearsTheOverlayAndShieldAndAnApprovedOneThanksAndExpiresTheOffer()
        {
            StorePopup store = OpenStore();
            FRStoreProduct offer;
            Assert.True(Store.Instance.TryGetProduct("first_time_offer", out offer));
            int coins = PlayerProfile.SoftCurrency.Current;

            store.PurchaseProduct(offer);
            Assert.False(Active(store, "m_loadingOverlay"));
            Assert.False(InputShield.Instance.IsEnabled);
            Assert.False(PlayerProfile.GameSettings.HasPurchasedFirstTimeOffer);
            Assert.Equal(coins, PlayerProfile.SoftCurrency.Current);

            StoreManager.ApproveNextPurchase = true;
            store.PurchaseProduct(offer);
            Assert.True(PlayerProfile.GameSettings.HasPurchasedFirstTimeOffer);
            Assert.Equal(coins + 20000, PlayerProfile.SoftCurrency.Current);
            Assert.IsType<UIThankYouPopUp>(PopupManager.Instance.TopPopUp);
            Assert.False(Get<UIStoreProduct>(store, "m_firstTimeOffer").gameObject.activeSelf);
            Assert.True(Get<UIStoreProduct>(store, "m_bestDeal").gameObject.activeSelf);

            Assert.Equal("kit_falcon_gold", store.GetSkinProduct(Skin(SkinType.FalconGold)).Product.Identifier);
            Assert.Null(store.GetSkinProduct(Skin(SkinType.RavenNeon)));
        }

        [Fact]
        public void BuyingOfflineShowsTheOfflineMessageAndBuysNothing()
        {
            StorePopup store = OpenStore();
            FRStoreProduct offer;
            Store.Instance.TryGetProduct("first_time_offer", out offer);
            GameServer.Online = false;
            StoreManager.ApproveNextPurchase = true;

            store.PurchaseProduct(offer);
            Assert.False(PlayerProfile.GameSettings.HasPurchasedFirstTimeOffer);
            Assert.False(Active(store, "m_loadingOverlay"));
            Assert.IsType<ErrorPopup>(PopupManager.Instance.TopPopUp);
        }

        [Fact]
        public void EachKindOfSaleHasItsCardLayoutAndPanels()
        {
            UIStoreProduct card = Card("best_deal", null);
            card.Refresh();
            Assert.True(card.NoSaleParent.activeSelf && card.BestValue.activeSelf);

            AdsTests.StartSale("best_deal", "PriceSlash", "$19.99");
            card.Refresh();
            Assert.True(card.SlashedPricesParent.activeSelf && card.BestDeal.activeSelf);
            Assert.False(card.NoSaleParent.activeSelf);
            Assert.Equal("50%", card.DiscountLabel.text);
            Assert.Equal("$9.99", card.DiscountedPriceLabel.text);

            AdsTests.StartSale("best_deal", "Bonus", null, "0");
            card.Refresh();
            Assert.True(card.NoSaleParent.activeSelf);
            AdsTests.StartSale("best_deal", "Bonus", null, "30");
            card.Refresh();
            Assert.True(card.BonusShardParent.activeSelf);
            Assert.Equal("30", card.BonusQuantityLabel.text);

            StorePopup store = OpenStore();
            Assert.True(Active(store, "m_saleParent") && Active(store, "m_bonusParent"));
            Assert.False(Active(store, "m_noSaleParent") || Active(store, "m_priceSlashParent"));
            Assert.True(Get<UIStoreProduct>(store, "m_bestDeal").gameObject.activeSelf);

            AdsTests.StartSale("doubler", "PriceSlash", "$9.99");
            PlayerProfile.GameSettings.HasPurchasedDoubler = true;
            UIStoreProduct doubler = Card("doubler", null);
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

            hud._OnButtonClick_Store();
            Frames(1);
            Assert.False(Active(hud, "m_bonusBanner"));
        }
    }
}
