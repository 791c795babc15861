// Collection and shop (JOBS.md CO1–CO3, SH1–SH7, AN1): the collection and shop popups of the MainMenu as the host
// builds them; billing, ads and analytics through their stand-ins.
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Welravia.Analytics;
using Welravia.Analytics.Models;
using Welravia.RewardedMoments.Signals;
using WelraVia.JB;
using WelraVia.JB.Collection;
using WelraVia.JB.Shop;
using Xunit;
using ShopCard = WelraVia.JB.Shop.CharacterCardView;

namespace Game.Tests
{
    public class ShopTests : GameTest
    {
        /// <summary>
        /// The hit and call logs are static and shared across tests; xUnit builds a new instance
        /// per test, so clearing here starts each test with empty logs.
        /// </summary>
        public ShopTests()
        {
            GoogleAnalyticsV4.Hits.Clear();
            IronSource.Calls.Clear();
        }

        static IPlayer Player => Bound<IPlayer>();
        static int Coins => Player.Consumables["Coin"];

        // The shop as the player opens it: the menu's Shop button shows the shop popup.
        static ShopView OpenShop()
        {
            Boot();
            Host("call MainMenuView OnShopClick");
            return View<ShopView>();
        }

        /// <summary>
        /// Single throws unless exactly one card of that type shows the text, so a duplicate or
        /// missing card fails the test here.
        /// </summary>
        static T Card<T>(System.Func<T, Text> name, string text) where T : Object =>
            Object.FindObjectsOfType<T>().Single(c => name(c).text == text);

        [Fact]
        public void CollectionShowsHeroAndSpellInfo()
        {
            Boot();
            Host("call MainMenuView OnCollectionsClick");
            var collection = View<CollectionView>();
            Assert.True(collection.CharactersScrollView.activeSelf);
            Assert.Equal(new[] { "Mowgli", "Baloo" }, Object.FindObjectsOfType<WelraVia.JB.Collection.CharacterCardView>().Select(c => c.CharacterName.text));

            Card<WelraVia.JB.Collection.CharacterCardView>(c => c.CharacterName, "Baloo").OnCharacterCardClick();
            var hero = View<CharacterInfoPopupView>();
            Assert.Equal("Baloo", hero.CharacterName.text);
            Assert.Equal(Bound<IActiveCharacterCollection>()["Baloo"].LongDescription, hero.LongDescription.text);

            collection.OnSpellsClick();
            Assert.True(collection.SpellsScrollView.activeSelf && !collection.CharactersScrollView.activeSelf);
            Card<SpellCardView>(c => c.SpellCardName, "LastBlow").OnSpellCardClick();
            Assert.Equal("LastBlow", View<SpellInfoPopupView>().SpellName.text);
        }

        [Fact]
        public void CollectionShowsOwnedPotionsAndOpensTheirInfo()
        {
            Boot();
            Player.Consumables["Meat"] = 5;
            Host("call MainMenuView OnCollectionsClick");
            var collection = View<CollectionView>();
            collection.OnPotionsClick();
            Assert.True(collection.PotionsScrollView.activeSelf);
            var cards = Object.FindObjectsOfType<PotionCardView>();
            // Banana and HoneyPot keep their starting 3; Meat shows the 5 set above.
            Assert.Equal(new[] { "Banana 3", "HoneyPot 3", "Meat 5" }, cards.Select(c => c.PotionCardName.text + " " + c.PotionCount.text));

            cards.Last().OnPotionCardClick();
            var info = View<PotionInfoPopupView>();
            Assert.Equal("You Own : 5", info.PotionCount.text);
            Assert.Equal("Heals Sherkhan by 50.", info.LongDescription.text);
            // Destroy takes effect only at the end of the frame, so Settle runs before the next
            // click.
            Object.Destroy(info.gameObject); // a removed popup no longer takes a card's click
            GameHost.Settle();
            cards.First().OnPotionCardClick();
            // The text stays at Meat's 5, not the first card's 3.
            Assert.Equal("You Own : 5", info.PotionCount.text);

            collection.OnBackClick();
            Assert.False(collection.gameObject.activeSelf);
        }

        [Fact]
        public void ShopButtonOpensTheShopOnCoinsAndInitializesBilling()
        {
            Boot();
            Host("call MainMenuView OnShopClick");
            var shop = View<ShopView>();
            Assert.True(shop.CoinsScrollView.activeSelf && !shop.CardsScrollView.activeSelf);
            // Opening the shop has already initialized billing, so the product prices are known.
            Assert.Equal("1", BillingStore.GetProductMetadata()["coins_500"].localizedPriceString);

            shop.OnPotionsClick();
            Assert.True(shop.PotionsScrollView.activeSelf && !shop.CoinsScrollView.activeSelf);
            shop.OnBackClick();
            Assert.False(shop.gameObject.activeSelf);
            Assert.NotNull(View<WelraVia.JB.MainMenu.MainMenuView>());
            new GameObject().AddComponent<CoinPackCollectionView>().RefreshCosts(); // before SetCollection: no prices yet, no throw
        }

        [Fact]
        public void UnlockingAHeroSpendsItsCostAndMovesItToTheCollection()
        {
            Boot();
            Host("call MainMenuView OnShopClick");
            var shop = View<ShopView>();
            shop.OnCardsClick();
            Object.FindObjectsOfType<ShopCard>().Single(c => c.Name.text == "Sherkhan").OnUnlockClick();
            var popup = View<UnlockPopupView>();
            Assert.Equal("200", popup.Cost.text);
            popup.OnUnlockClick();
            // The unlock finishes after a wait, and leaving and reopening the Cards tab rebuilds
            // its list from the collection.
            Host("wait 1");
            shop.OnCoinsClick();
            shop.OnCardsClick();

            // 1000 starting coins minus Sherkhan's cost of 200 leaves 800.
            Assert.Equal(800, Coins);
            Assert.True(Bound<IActiveCharacterCollection>().ContainsKey("Sherkhan"));
            Assert.DoesNotContain(Object.FindObjectsOfType<ShopCard>(), c => c.Name.text == "Sherkhan");
            Assert.False(popup.gameObject.activeSelf);
        }

        [Fact]
        public void BuyingASpellSpendsItsCostAndActivatesIt()
        {
            OpenShop().OnSpellsClick();
            var card = Card<SpellView>(c => c.Name, "Invincible");
            card.OnPurchaseClick();
            View<PurchaseSpellsConfirmationPopupView>().OnPurchaseClick();

            // 1000 minus 850 means Invincible cost 150.
            Assert.Equal(850, Coins);
            Assert.Same(Bound<ISpellCollection>().GetSpell("Invincible"), Bound<IActiveSpellCollection>()["Invincible"]);
            Assert.False(card.gameObject.activeSelf);
        }

        [Fact]
        public void BuyingAPotionPackSpendsItsCostAndAddsItsNumber()
        {
            OpenShop().OnPotionsClick();
            Card<PotionView>(c => c.Name, "Banana").OnPurchaseClick();
            View<PurchaseConfirmationPopupView>().OnPurchaseClick();

            // 1000 minus 50 for Banana leaves 950, and its count goes from 3 to 4.
            Assert.Equal(950, Coins);
            Assert.Equal(4, Player.Consumables["Banana"]);
        }

        [Fact]
        public void ShortOfCoinsNothingIsBoughtAndTheNotEnoughPopupLeadsToCoinPacks()
        {
            var shop = OpenShop();
            shop.OnCardsClick();
            // This leaves 50 coins, below Sherkhan's 200; Single holds because Sherkhan is the
            // only locked hero.
            Player.ConsumeCoins(950);
            Object.FindObjectsOfType<ShopCard>().Single().OnUnlockClick();
            var unlock = View<UnlockPopupView>();
            unlock.OnUnlockClick();
            Assert.True(unlock.NotEnoughCoinsPopup.activeInHierarchy);
            unlock.NotEnoughCoinsPopup.SetActive(false);

            shop.OnSpellsClick();
            Card<SpellView>(c => c.Name, "Heal").OnPurchaseClick();
            var spell = View<PurchaseSpellsConfirmationPopupView>();
            spell.OnPurchaseClick();
            Assert.True(spell.NotEnoughCoinsPopup.activeInHierarchy);

            shop.OnPotionsClick();
            // This leaves 40 coins, too few for Meat.
            Player.ConsumeCoins(10);
            Card<PotionView>(c => c.Name, "Meat").OnPurchaseClick();
            View<PurchaseConfirmationPopupView>().OnPurchaseClick();

            // The 40 coins match 1000 - 950 - 10, so none of the refused purchases spent anything.
            Assert.Equal(40, Coins);
            Assert.Equal(3, Player.Consumables["Meat"]);
            Assert.False(Bound<IActiveCharacterCollection>().ContainsKey("Sherkhan"));
            Assert.False(Bound<IActiveSpellCollection>().ContainsKey("Heal"));
            shop.OnNotEnoughCoinsBuyClick();
            Assert.True(shop.CoinsScrollView.activeSelf && !shop.PotionsScrollView.activeSelf);
        }

        [Fact]
        public void CoinPackIsRefusedUnpaidAndGrantedOnceWhenPaid()
        {
            OpenShop().OnCoinsClick();
            Card<CoinPackView>(c => c.Name, "Bag of Coins").OnPurchaseClick();
            var popup = View<PurchaseCoinsConfirmationPopupView>();
            popup.OnPurchaseClick();

            Assert.Equal(1000, Coins);
            Assert.False(Player.IsAPayingUser);
            // The failed purchase is logged with the product id as a custom dimension, and the
            // popup stays open.
            Assert.Contains("event Monetization/User tried to purchase but unsuccessful/FailInBilling/1 cd1=coins_500", GoogleAnalyticsV4.Hits);
            Assert.True(popup.gameObject.activeSelf);

            BillingStore.PayNextPurchase();
            popup.OnPurchaseClick();
            // 1000 plus the pack's 500 gives 1500, so the paid purchase is granted once.
            Assert.Equal(1500, Coins);
            Assert.True(Player.IsAPayingUser);
            Assert.False(popup.gameObject.activeSelf);
        }

        [Fact]
        public void RewardedVideoEarnsItsPlacement()
        {
            Boot();
            string rewarded = null;
            Bound<RewardEarnSuccessSignal>().AddListener(p => rewarded = p);
            Bound<EarnRewardSignal>().Dispatch("DoubleCoins");
            Assert.Equal("DoubleCoins", rewarded);
        }

        [Fact]
        public void EventHitWithThreeArgumentsAndItemHitReachAnalytics()
        {
            Boot();
            Bound<SendAnalyticsSignal>().Dispatch(new EventHit("Shop", "Opened", "Cards"));
            Bound<SendAnalyticsSignal>().Dispatch(new ItemHit("t1", "Bag of Coins", "coins_500", "Coin", 1, 2, "USD"));
            // An event sent with three arguments reaches analytics with a value of 0.
            Assert.Contains("event Shop/Opened/Cards/0", GoogleAnalyticsV4.Hits);
            Assert.Contains("item t1/Bag of Coins/coins_500/Coin/1/2/USD", GoogleAnalyticsV4.Hits);
        }
    }
}
