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
            Make<InputShield>();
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

        private StorePopup OpenStore()
        {
            GameObject go = new GameObject("Store");
            go.SetActive(false);
            StorePopup store = go.AddComponent<StorePopup>();
            Set(store, "m_watchVideoButtons", new[] { Make<Button>("Watch", go.transform) });
            Set(store, "m_videoCurrencyIcons", new CurrencyIcon[0]);
            Set(store, "m_offerwallButtons", new[] { Make<Button>("Offerwall", go.transform) });
            Set(store, "m_firstTimeOffer", Card("first_time_offer", go.transform));
            Set(store, "m_bestDeal", Card("shards_large", go.transform));
            Set(store, "m_doubler", Card("accelerator", go.transform));
            Set(store, "m_products", new List<StoreProduct>(StoreManager.Instance.Catalogue.Products));
            foreach (string field in new[] { "m_loadingOverlay", "m_noSaleParent", "m_saleParent", "m_priceSlashParent", "m_bonusParent" })
            {
                Set(store, field, new GameObject(field));
            }
            go.SetActive(true);
            Frames(1);
            return store;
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
            Assert.Equal("$2.99", offer.NonSalePriceLabel.text);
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

            StoreManager.ApproveNextPurchase = true;
            store.PurchaseSkinProduct(Skin(SkinType.FalconGold));
            Assert.False(PlayerProfile.GameSettings.HasPurchasedDoubler);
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
            UIStoreProduct card = Card("shards_large", null);
            card.Refresh();
            Assert.True(card.NoSaleParent.activeSelf && card.BestValue.activeSelf);

            AdsTests.StartSale("shards_large", "PriceSlash", "$19.99");
            card.Refresh();
            Assert.True(card.SlashedPricesParent.activeSelf && card.BestDeal.activeSelf);
            Assert.False(card.NoSaleParent.activeSelf);
            Assert.Equal("50%", card.DiscountLabel.text);
            Assert.Equal("$9.99", card.DiscountedPriceLabel.text);

            AdsTests.StartSale("shards_large", "Bonus", null, "0");
            card.Refresh();
            Assert.True(card.NoSaleParent.activeSelf);
            AdsTests.StartSale("shards_large", "Bonus", null, "30");
            card.Refresh();
            Assert.True(card.BonusShardParent.activeSelf);
            Assert.Equal("30", card.BonusQuantityLabel.text);

            StorePopup store = OpenStore();
            Assert.True(Active(store, "m_saleParent") && Active(store, "m_bonusParent"));
            Assert.False(Active(store, "m_noSaleParent") || Active(store, "m_priceSlashParent"));
            Assert.True(Get<UIStoreProduct>(store, "m_bestDeal").gameObject.activeSelf);

            AdsTests.StartSale("accelerator", "PriceSlash", "$9.99");
            PlayerProfile.GameSettings.HasPurchasedDoubler = true;
            UIStoreProduct doubler = Card("accelerator", null);
            doubler.Refresh();
            Assert.True(doubler.NoSaleParent.activeSelf);
        }

        [Fact]
        public void TheGarageBannerFollowsTheSaleUnlessTheStoreIsOnTop()
        {
            GarageHUD hud = Make<GarageHUD>();
            Set(hud, "m_experienceBar", Make<ExperienceBar>("Bar", hud.transform));
            Set(hud, "m_saleBanner", new GameObject("Sale"));
            Set(hud, "m_bonusBanner", new GameObject("Bonus"));
            Frames(1);
            Assert.False(Active(hud, "m_saleBanner") || Active(hud, "m_bonusBanner"));

            AdsTests.StartSale("shards_small", "PriceSlash", "$3.99");
            Frames(1);
            Assert.True(Active(hud, "m_saleBanner"));
            AdsTests.StartSale("shards_small", "Bonus", null, "10");
            Frames(1);
            Assert.True(Active(hud, "m_bonusBanner") && !Active(hud, "m_saleBanner"));

            OpenStore();
            PopupManager.Instance.OpenPopup<StorePopup>(false);
            Frames(1);
            Assert.False(Active(hud, "m_bonusBanner"));
        }
    }
}
