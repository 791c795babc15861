// Deck, level-up and saved decks (JOBS.md DK1–DK11), through the MainMenu deck popup as the host builds it.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using Newtonsoft.Json.Linq;
using strange.extensions.context.impl;
using UnityEngine;
using WelraVia.JB;
using WelraVia.JB.Collection;
using WelraVia.JB.Deck;
using WelraVia.JB.Episodes;
using WelraVia.JB.MainMenu;
using WelraVia.JB.MultiDeck;
using WelraVia.JB.ShowHintPopup;
using Xunit;

namespace Game.Tests
{
    public class DeckTests : GameTest
    {
        static Character Hero(string name) => Bound<IActiveCharacterCollection>()[name];

        // The deck popup's grid card of a hero (cards show the hero's short description); the arena's deck picker
        // in the same scene has cards of its own.
        static ActiveCharacterView Card(string name) =>
            View<DeckView>().GetComponentsInChildren<ActiveCharacterView>().Single(v => v.Name.text == Hero(name).ShortDescription);

        static DeckCharacterView[] DeckCards() => View<DeckView>().GetComponentsInChildren<DeckCharacterView>();

        static string[] DeckNames() => DeckCards().Select(v => v.Name.text).ToArray();

        static ActiveCollectionView Grid() => View<DeckView>().GetComponentInChildren<ActiveCollectionView>();

        static string Slots() => Grid().slotcountText.text;

        static void OpenDeck() => Host("call MainMenuView OnDeckClick");

        // A button of one card, as a click on it, then frames run as after a host command.
        static void Click(System.Action button) { button(); GameHost.Settle(); }

        [Fact]
        public void OpenDeckShowsSizeFreeSlotsCoinsAndTheNonHeroCards()
        {
            Boot();
            OpenDeck();
            var deck = View<DeckView>();
            // Counts show two digits, so one hero in a deck of 5 reads "Unallocated slots: 04".
            // The expected text pads with a single 0, so it holds only while 5 minus the deck size
            // is 0 to 9.
            Assert.Equal("Max deck size: 05", deck.MaxCount.text);
            Assert.Equal("Unallocated slots: 0" + (5 - Bound<IPlayer>().Characters.Count), deck.LeftCount.text);
            Assert.Equal("1000", deck.Coin.text);
            Assert.Equal("1", Card("Baloo").deckSizeText.text);
            Assert.Single(deck.GetComponentsInChildren<ActiveCharacterView>());
        }

        [Fact]
        public void TheDeckSceneFromTheMapShowsTheSameScreen()
        {
            Boot();
            Host("call MainMenuView OnStoryClick");
            // The map's deck button loads the Deck scene, and that screen must work like the
            // menu's deck popup.
            Assert.Contains("[scene] Deck", Host("call MapView OnDeckEmptyPopupDeckClick"));
            Assert.Equal("Max deck size: 05", View<DeckView>().MaxCount.text);
            Click(Card("Baloo").OnXOClick);
            Assert.Equal(new[] { "Baloo" }, DeckNames());
        }

        [Fact]
        public void EmptyDeckThenAddTwoHeroesAndRemoveOne()
        {
            Boot();
            var player = Bound<IPlayer>();
            Bound<EmptyDeckSignal>().Dispatch();
            Assert.Empty(player.Characters);
            Bound<IActiveCharacterCollection>().Add("Sherkhan", Bound<ICharacterCollection>().GetCharacter("Sherkhan"));
            // With Health 260, Sherkhan's card takes 2 slots (asserted just below), against
            // Baloo's 1.
            Hero("Sherkhan").Health = 260;
            OpenDeck();
            Assert.Equal("2", Card("Sherkhan").deckSizeText.text);

            // These are plain calls with no settle: the player's list and the deck strip change
            // before any frame runs.
            Card("Baloo").OnXOClick();
            Card("Sherkhan").OnXOClick();
            Assert.Equal(new[] { "Baloo", "Sherkhan" }, player.Characters.Select(c => c.Name));
            Assert.Equal(new[] { "Baloo", "Sherkhan" }, DeckNames());
            // Removing Baloo, whose card shows 1, takes this count from 4 to 3.
            Assert.Equal("4 / 6", Slots());

            DeckCards().First(v => v.Name.text == "Baloo").OnXOClick();
            GameHost.Settle();
            Assert.Equal(new[] { "Sherkhan" }, player.Characters.Select(c => c.Name));
            Assert.Equal(new[] { "Sherkhan" }, DeckNames());
            Assert.Equal("3 / 6", Slots());
            // Baloo's grid button is usable again once he has left the deck.
            Assert.True(Card("Baloo").XOButton.interactable);
        }

        [Fact]
        public void AHeroLeavingTheDeckGetsItsReservedPotionsBackOnce()
        {
            Boot();
            var player = Bound<IPlayer>();
            Bound<EmptyDeckSignal>().Dispatch();
            Bound<IEpisode>().Requirements.Add(new Requirement("Baloo", "Banana", 2));
            OpenDeck();
            Click(Card("Baloo").OnXOClick);
            // Baloo's requirement reserves 2 Bananas: 3 become 1 when he enters and go back to 3
            // when he leaves.
            Assert.Equal(1, player.Consumables["Banana"]);
            Click(DeckCards().Single().OnXOClick);
            Assert.Equal(3, player.Consumables["Banana"]);

            // as in an episode that asks for nothing: in and out again without a reservation
            Bound<IEpisode>().Requirements.Clear();
            // Without a requirement nothing is reserved, so leaving must not return 2 more; the
            // count stays at 3.
            Click(Card("Baloo").OnXOClick);
            Click(DeckCards().Single().OnXOClick);
            Assert.Equal(3, player.Consumables["Banana"]);
            Assert.Empty(player.Characters);
        }

        [Fact]
        public void FullDeckRefusesHeroesAndOutOfRangeSlotCountsDoNotBreakIt()
        {
            Boot();
            Bound<EmptyDeckSignal>().Dispatch();
            Bound<IActiveCharacterCollection>().Add("Sherkhan", Bound<ICharacterCollection>().GetCharacter("Sherkhan"));
            Hero("Sherkhan").Health = 260;
            OpenDeck();
            // This is the instance bound in the deck scene's own context, the one the deck
            // screen's cards use.
            var leftCount = ((CrossContext)View<DeckBootstrap>().context).injectionBinder.GetInstance<SetLeftCountSignal>();

            // One free slot: Sherkhan's 2 do not fit, while Baloo's 1 does and fills the deck.
            leftCount.Dispatch(1);
            Card("Sherkhan").OnXOClick();
            Assert.Empty(Bound<IPlayer>().Characters);
            Card("Baloo").OnXOClick();
            Assert.Equal("Deck is full.", Grid().deckStatusText.text);
            Assert.False(Card("Sherkhan").XOButton.interactable);
            Assert.Equal(new[] { "Baloo" }, Bound<IPlayer>().Characters.Select(c => c.Name));

            // After -1, a count of 8 must still leave room for Sherkhan's 2.
            leftCount.Dispatch(-1);
            leftCount.Dispatch(8);
            Card("Sherkhan").OnXOClick();
            Assert.Equal(new[] { "Baloo", "Sherkhan" }, DeckNames());
        }

        [Fact]
        public void ALoadedDeckReplacesTheCurrentOneAndLeavesLockedHeroesOut()
        {
            Boot();
            var player = Bound<IPlayer>();
            Bound<IActiveCharacterCollection>().Add("Sherkhan", Bound<ICharacterCollection>().GetCharacter("Sherkhan"));
            Bound<IEpisode>().Requirements.Add(new Requirement("Baloo", "HoneyPot", 1));
            Bound<IEpisode>().Requirements.Add(new Requirement("Sherkhan", "HoneyPot", 9));
            var loadDeck = Bound<GetCharDeckSignal>();
            Host("load Deck"); // the one hero grid (the menu's match-making popup has one more)
            Card("Baloo").OnXOClick();
            // Baloo's requirement reserves 1 HoneyPot, so 3 become 2.
            Assert.Equal(2, player.Consumables["HoneyPot"]);

            // Loading the deck that is already in place neither reserves nor returns anything.
            loadDeck.Dispatch(new List<Character> { Hero("Baloo") });
            Assert.Equal(2, player.Consumables["HoneyPot"]);
            // Sherkhan stays out and Baloo leaves, returning his 1 HoneyPot (2 to 3). Sherkhan's 9
            // are never taken.
            Click(() => loadDeck.Dispatch(new List<Character> { Hero("Sherkhan") }));
            Assert.Empty(DeckNames());
            Assert.DoesNotContain("Baloo", player.CharacterNames);
            Assert.Equal(3, player.Consumables["HoneyPot"]);
        }

        [Fact]
        public void DeckCardsSitInTheDeckStripAndAReopenedDeckKeepsNoOldCards()
        {
            Boot();
            OpenDeck();
            Click(Card("Baloo").OnXOClick);
            Assert.Equal(Grid().DeckCharacterRect, DeckCards().Single().transform.parent);

            Host("call DeckView OnBackClick");
            OpenDeck();
            // After reopening, loading Baloo must give one card, with no card left over from the
            // first opening beside it.
            Bound<GetCharDeckSignal>().Dispatch(new List<Character> { Hero("Baloo") });
            Assert.Equal(new[] { "Baloo" }, DeckNames());
        }

        [Fact]
        public void HealWithPotions()
        {
            Boot();
            Hero("Baloo").CurrentHealth = 40;
            OpenDeck();
            Click(Card("Baloo").OnHealClick);
            // Healing Baloo from 40 to the full 150 costs 2 of the 3 HoneyPots.
            Assert.Contains("\"Heal with 2 HoneyPot(s)\"", Host("show HealPopupView"));
            Host("call HealPopupView OnHealInstantlyClick");
            Assert.Equal(150, Hero("Baloo").CurrentHealth);
            Assert.Equal(1, Bound<IPlayer>().Consumables["HoneyPot"]);
            Assert.DoesNotContain("HealPopupView", Host("views"));
        }

        [Fact]
        public void ARemovedHealPopupOrDeckScreenNoLongerTakesTheSharedSignals()
        {
            Boot();
            Host("load Deck");
            var deck = View<DeckView>();
            var heal = Grid().HealPopup.GetComponent<HealPopupView>();
            Click(Card("Baloo").OnHealClick);
            // The popup is destroyed while it is open; after the settle it must no longer react to
            // the heal signal.
            Object.Destroy(heal.gameObject);
            GameHost.Settle();
            Bound<IPlayer>().Consumables["HoneyPot"] = 7;
            Click(Card("Baloo").OnHealClick);
            // The destroyed popup keeps the 3 it showed before; 7 would mean it still took the
            // signal.
            Assert.Equal("3", heal.ActualPotionCount.text);

            Host("call DeckView OnBackClick");
            Host("load MainMenu");
            // The deck view of the scene left behind must stay inactive when the shared signal
            // fires.
            Bound<VisitDeckSignal>().Dispatch();
            Assert.False(deck.gameObject.activeSelf);
        }

        [Fact]
        public void TooFewPotionsOrAPotionThatHealsNothingOfferTheShop()
        {
            Boot();
            Hero("Baloo").CurrentHealth = 40;
            Bound<IPlayer>().Consumables["HoneyPot"] = 1;
            OpenDeck();
            var deck = View<DeckView>();
            var menu = View<MainMenuView>();
            Click(Card("Baloo").OnHealClick);
            Host("call HealPopupView OnHealInstantlyClick");
            // One HoneyPot does not reach full health, so the shop is offered and both the potion
            // count and the health stay as they were.
            Assert.True(deck.GoToShopPopup.activeSelf);
            Assert.True(Hero("Baloo").CurrentHealth < 150);
            Assert.Equal(1, Bound<IPlayer>().Consumables["HoneyPot"]);

            Bound<IPotions>()["HoneyPot"].HealCapacity = 0;
            Click(Card("Baloo").OnHealClick);
            // With a potion that heals 0, the offered count is only checked to lie between 100 and
            // 119, and healing still falls short of 150.
            Assert.Matches("\"Heal with 1[01][0-9] HoneyPot\\(s\\)\"", Host("show HealPopupView"));
            Host("call HealPopupView OnHealInstantlyClick");
            Assert.True(Hero("Baloo").CurrentHealth < 150);

            Host("call DeckView OnGoToShopClick");
            Assert.True(menu.ShopPopup.gameObject.activeSelf);
            Assert.False(menu.DeckPopup.activeSelf);
        }

        [Fact]
        public void BuySkillPointsWithCoinsThenUpgradeAndPersist()
        {
            Boot();
            var player = Bound<IPlayer>();
            var baloo = Hero("Baloo");
            baloo.SkillPoints = 1;
            player.Consumables["Coin"] = 10;
            OpenDeck();
            Click(Card("Baloo").OnUpgradeClick);
            Host("call LevelUpPopupView OnAddSkillPointClik");
            // 10 coins do not buy a point. With 1000 coins one point costs 20, leaving 980.
            Assert.Equal(1, baloo.SkillPoints);
            Assert.Equal(10, player.Consumables["Coin"]);

            player.Consumables["Coin"] = 1000;
            Host("call LevelUpPopupView OnAddSkillPointClik");
            Assert.Equal(2, baloo.SkillPoints);
            Assert.Equal(980, player.Consumables["Coin"]);

            Host("call LevelUpPopupView OnAttackIncreaseClick");
            Host("call LevelUpPopupView OnAutoUpdateClick");
            Host("call LevelUpPopupView OnDoneClick");
            Assert.Equal(new[] { 24, 150, 0, 3 }, new[] { baloo.Attack, baloo.Health, baloo.SkillPoints, baloo.Level });
            // The upgraded Attack must also be in the save file, read as JSON straight from the
            // data folder.
            var saved = JObject.Parse(File.ReadAllText(Path.Combine(DataPath, "ActiveCharacterCollection")));
            Assert.Equal(24, (int)saved["Baloo"]["Attack"]);
        }

        [Fact]
        public void TabsAndBack()
        {
            Boot();
            OpenDeck();
            var deck = View<DeckView>();
            Host("call DeckView OnSpellCardsButtonClick");
            Assert.False(deck.ActiveCollection.activeSelf);
            Assert.True(deck.DeckCollection.activeSelf);
            Host("call DeckView OnCharacterCardsButtonClick");
            Assert.True(deck.ActiveCollection.activeSelf);
            Assert.False(deck.DeckCollection.activeSelf);
            Host("call DeckView OnBackClick");
            Assert.False(View<MainMenuView>().DeckPopup.activeSelf);
        }

        [Fact]
        public void PostMatchLevelUpSpendsTheCharactersOwnPoints()
        {
            Boot();
            var baloo = Hero("Baloo");
            baloo.SkillPoints = 2;
            Bound<ICommonConfig>().SkillPoints[baloo] = 2;
            // No code loads this scene; the host loads it from its table.
            Host("load LevelUp");
            Host("call DeckCharacterView OnLevelUpClick");
            // One health step adds 15 (150 to 165) and spends 1 of the 2 points.
            Host("call LevelUpPopupView OnHealthIncrementClick");
            Host("call LevelUpPopupView OnDoneClick");
            Assert.Equal(165, baloo.Health);
            Assert.Equal(1, baloo.SkillPoints);
            Host("call LevelUpView OnContinueClick");
            Assert.Equal("Map 01", EngineLoop.ActiveScene);
        }

        [Fact]
        public void EscapeClosesTheOpenDialogFirst()
        {
            Boot();
            Host("call MainMenuView OnOptionsClick");
            // Escape closes the options popup and must not open the exit popup on the same press.
            Host("key Escape");
            Assert.False(View<MainMenuView>().OptionsPopup.activeSelf);
            Assert.False(View<MainMenuView>().ExitPopup.activeSelf);

            Host("load Deck");
            Click(Card("Baloo").OnHealClick);
            // Here Escape removes the heal popup and leaves the deck screen in place.
            Host("key Escape");
            Assert.Null(View<HealPopupView>());
            Assert.NotNull(View<DeckView>());
        }

        [Fact]
        public void HeroesLevelUpWhenTheirPointsReachTheThreshold()
        {
            Boot();
            var (mowgli, baloo) = (Hero("Mowgli"), Hero("Baloo"));
            (mowgli.LevelPoints, baloo.LevelPoints) = (24, 60);
            // Both heroes go through one dispatch; only Baloo's points carry him to a new level.
            Bound<CheckCharactersLevelSignal>().Dispatch(new List<Character> { mowgli, baloo });
            Assert.Equal(new[] { 3, 180, 2 }, new[] { baloo.Level, baloo.Health, baloo.SkillPoints });
            Assert.Equal(1, mowgli.Level); // one point short of 25 x level
        }

        [Fact]
        public void SavedDeckReadsBackAfterRestart()
        {
            Boot();
            OpenDeck();
            Card("Baloo").OnXOClick();
            Bound<SaveDeckSignal>().Dispatch(0);

            // Reset and boot again, so the deck must come back from what was saved rather than
            // from memory.
            EngineLoop.Reset();
            Boot();
            Assert.Equal(new[] { "Baloo" }, Bound<IMultiDeck>().GetCharacters(0).Select(c => c.Name));
            OpenDeck();
            Bound<GetMultiDeckSignal>().Dispatch(0);
            Assert.Equal(new[] { "Baloo" }, DeckNames());
        }

        [Fact]
        public void AHeroPickedForPvpIsSavedOnceAndTheDeckCountsItsFreeSlots()
        {
            Boot();
            Host("call MainMenuView OnPlayClick");
            Host("call MatchMakingView OnChallengeWithCoinClick");
            // #2 names the second view of that type in the scene, here the match-making one rather
            // than the deck popup's.
            Host("call ActiveCharacterView#2 OnXOClick");
            Host("call DeckSelectionPopupView#2 OnCloseClick");
            Host("call MatchMakingView OnBackClick");
            Host("quit");

            EngineLoop.Reset();
            Boot();
            // Baloo appears once, not twice, so the pick was saved a single time.
            Assert.Equal(new[] { "Baloo" }, Bound<IPlayer>().CharacterNames);
            OpenDeck();
            // One hero leaves 4 of 5 slots, shown as 04.
            Assert.Equal("Unallocated slots: 04", View<DeckView>().LeftCount.text);
        }

        [Fact]
        public void ACorruptDeckFileReadsEmptyAndASavedHeroWithoutACardIsSkipped()
        {
            Boot();
            Bound<IMultiDeckService>().SaveDeck(0, new List<string> { "Mowgli", "Baloo" }, new List<string>());
            // Only this file is spoiled: its spells read empty, while the heroes saved by the same
            // call still load.
            File.WriteAllText(Path.Combine(DataPath, "Decks", "0_1.json"), "not a deck");

            EngineLoop.Reset();
            Boot();
            Assert.Empty(Bound<IMultiDeck>().GetSpells(0));
            OpenDeck();
            Bound<GetMultiDeckSignal>().Dispatch(0);
            // Mowgli is saved but has no card in the grid, so only Baloo comes back.
            Assert.Equal(new[] { "Baloo" }, DeckNames());
        }
    }
}
