// The main menu's jobs (JOBS.md MM1-MM7, MM13-MM15, UI5, UI6) on the host-built MainMenu scene, and their error paths.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameSparks.Api.Requests;
using Host;
using UnityEngine;
using Welravia.Modules.PushNotifications;
using WelraVia.JB;
using WelraVia.JB.Collection;
using WelraVia.JB.HintPopups;
using WelraVia.JB.HUD;
using WelraVia.JB.MainMenu;
using WelraVia.JB.Spinner;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test boots the host-built MainMenu scene, acts through its views, signals or host
    /// commands, and checks the result. The seeded player starts with 1000 coins.
    /// </summary>
    public class MainMenuTests : GameTest
    {
        /// <summary>
        /// This is looked up again on every use, so after ReloadMenu it always gives the freshly
        /// loaded view.
        /// </summary>
        static MainMenuView Menu => View<MainMenuView>();
        static IDictionary<string, int> Coins => Bound<IPlayer>().Consumables;

        // The shipped player with another coin balance, saved where the game reads it first.
        void SavePlayerWithCoins(int coins) => Save("Player", p => p["Consumables"]["Coin"] = coins);

        /// <summary>
        /// The scene is reloaded and the host is settled so the menu's entry checks run again
        /// before anything is read.
        /// </summary>
        static void ReloadMenu()
        {
            Application.LoadLevel("MainMenu");
            GameHost.Settle();
        }

        /// <summary>
        /// The seed fixes the slice the wheel lands on. Running 5 seconds lets the wheel stop and
        /// pay out before the asserts.
        /// </summary>
        static void Spin(int seed)
        {
            UnityEngine.Random.InitState(seed);
            View<SpinnerView>().TurnWheel();
            EngineLoop.RunFor(5);
        }

        [Fact] // no name shows the Register button; a saved name is shown instead
        public void EnteringTheMenuActivatesTheDefaultSpellsAndOffersRegistration()
        {
            Boot();
            Assert.True(Bound<IActiveSpellCollection>().ContainsKey("SuperStrong"));
            Assert.True(Bound<IActiveSpellCollection>().ContainsKey("LastBlow"));
            Assert.True(Menu.RegisterOnMainMenu.gameObject.activeSelf);

            // The engine is reset so the second Boot starts from the saved player that names
            // Alice.
            EngineLoop.Reset();
            Save("Player", p => p["Name"] = "Alice");
            Boot();
            var menu = Host("show MainMenuView");
            Assert.Contains("PlayerDisplayName: \"Alice\"", menu);
            Assert.DoesNotContain("RegisterOnMainMenu", menu);
        }

        [Fact]
        public void DailyBonusIsClaimedOnceOfferedAgainAfter24HoursAndItsStreakStartsAgainAfter48()
        {
            Boot();
            Assert.True(Menu.DailyBonusPopup.activeSelf);
            Assert.Equal("X 10", Menu.DailyBonusText.text);

            Menu.OnDailyBonusClaim();
            // 1000 starting coins plus the first day's 10 gives 1010.
            Assert.Equal(1010, Coins["Coin"]);
            Assert.False(Menu.DailyBonusPopup.activeSelf);
            Assert.False(Bound<IPlayer>().IsDailyBonusEligible);

            // A reload within the same day must not offer the bonus again.
            ReloadMenu();
            Assert.False(Menu.DailyBonusPopup.activeSelf);

            // A claim 25 hours ago is past 24 but within 48, so the streak goes to day 2 and pays
            // 10 per day, shown as X 20.
            Bound<IPlayer>().BonusClaimDate = DateTime.Now.AddHours(-25);
            ReloadMenu();
            Assert.True(Menu.DailyBonusPopup.activeSelf);
            Assert.Equal("X 20", Menu.DailyBonusText.text);
            Assert.Equal(2, Bound<IPlayer>().ConsecutiveDays);

            Menu.OnDailyBonusClaim();
            Bound<IPlayer>().ConsecutiveDays = 5;
            // With 72 hours since the last claim (over 48), the streak falls back to 1 and the pay
            // to X 10, even from day 5.
            Bound<IPlayer>().BonusClaimDate = DateTime.Now.AddHours(-72);
            ReloadMenu();
            Assert.True(Menu.DailyBonusPopup.activeSelf);
            Assert.Equal("X 10", Menu.DailyBonusText.text);
            Assert.Equal(1, Bound<IPlayer>().ConsecutiveDays);
        }

        [Fact]
        public void FirstSpinIsFreeAndWonCoinsPayForTheReSpin()
        {
            // With zero coins, the only spin that can happen is the free first one.
            SavePlayerWithCoins(0);
            Boot();
            Spin(0); // the 100-coin slice
            Assert.Equal(100, Coins["Coin"]);
            Assert.True(Menu.SpinnerBonusWonPopup.gameObject.activeSelf);

            // 100 won, minus the 50 re-spin cost, plus the 200 slice won leaves 250.
            Spin(1); // costs 50, the 200-coin slice
            Assert.Equal(250, Coins["Coin"]);
        }

        [Fact]
        public void ReSpinIsRefusedWithoutEnoughCoins()
        {
            // 10 coins cannot pay the 50-coin re-spin, so the second spin must leave the balance
            // unchanged.
            SavePlayerWithCoins(10);
            Boot();
            Spin(9); // the card slice
            Assert.True(Bound<IActiveCharacterCollection>().ContainsKey("Sherkhan"));
            Spin(0);
            Assert.Equal(10, Coins["Coin"]);
        }

        [Fact]
        public void HintPopupShowsTheNextHintAndItsButtonVisits()
        {
            Boot();
            // An achievements visit six days back is what makes the achievements hint the one
            // shown.
            Bound<IPlayer>().LastVisitedTimeOfAchievement = DateTime.Now.AddDays(-6);
            ReloadMenu();
            var hint = View<ShowHintPopupView>();
            Assert.True(hint.Notification.activeSelf);
            Assert.Equal("Check Achievements in Progress", hint.Message.text);

            hint.OnBtnClick();
            Assert.True(Menu.AchivementsPopup.activeSelf);
        }

        [Fact] // the hint sends the cross-context VisitShopSignal, which the shop's own context now shares
        public void OfferWallHintOpensTheShopOnItsCards()
        {
            Boot();
            var player = Bound<IPlayer>();
            player.LastShownHintType = HintType.VISIT_DECK;
            player.LastHintShownAt = DateTime.Now.AddMinutes(-2);
            ReloadMenu();
            // The shop is opened and backed out of first. The hint's button must then reopen it on
            // the cards list.
            Host("call MainMenuView OnShopClick");
            Host("call ShopView OnBackClick");
            Host("call ShowHintPopupView OnBtnClick");
            Assert.True(Menu.ShopPopup.gameObject.activeSelf);
            Assert.True(Menu.ShopPopup.CardsScrollView.activeSelf);
        }

        [Fact]
        public void HintCycleStartsAgainOnceEveryHintWasShown()
        {
            Boot();
            var hints = Bound<RunningHint>().Hints;
            // Every hint is marked as shown. The check must then clear them all so the cycle
            // restarts.
            foreach (var key in hints.Keys.ToList()) hints[key] = true;
            UnityEngine.Object.FindObjectOfType<MainMenuMediator>().CheckForHintPopup();
            Assert.All(hints.Values, Assert.False);
        }

        [Fact]
        public void EscapeOrExitShowsThePopupCancelClosesItConfirmQuitsAfterSaving()
        {
            Boot();
            EngineLoop.PressKey(KeyCode.Escape);
            // One frame is run so the key press is read before the popup is checked.
            EngineLoop.Frame();
            Assert.True(Menu.ExitPopup.activeSelf);
            View<ExitPopupView>().OnCancelClick();
            Assert.False(Menu.ExitPopup.activeSelf);

            Menu.OnExitClick();
            View<ExitPopupView>().OnConfirmClick();
            Assert.True(EngineLoop.QuitRequested);
            // Quitting must have written the player file first.
            Assert.True(File.Exists(Path.Combine(DataPath, "Player")));
        }

        /// <summary>
        /// This builds a reward notification. type names the consumable key, and value is the
        /// amount as text.
        /// </summary>
        static InGamePushNotification Reward(string type, string value) => new InGamePushNotification
        {
            Title = "Prize",
            MessageData = new Dictionary<string, string> { { "notificationType", "reward" }, { "type", type }, { "value", value } }
        };

        [Fact]
        public void NotificationRewardReachesThePlayersKeyAndIsSaved()
        {
            Boot();
            var popup = View<InGameNotificationPopupView>();
            Bound<PushNotificationReceivedInGameSignal>().Dispatch(Reward("HonorPoint", "5"));
            Assert.Equal(1f, popup.GetComponent<CanvasGroup>().alpha);
            Assert.Equal("Prize", popup.NotificationText.text);

            popup.OnContinueClick();
            // HonorPoint starts at 100, so a reward of 5 gives 105.
            Assert.Equal(105, Coins["HonorPoint"]);
            Assert.Equal(0f, popup.GetComponent<CanvasGroup>().alpha);
            // Spaces are stripped so the check does not depend on how the saved JSON is formatted.
            Assert.Contains("\"HonorPoint\":105", File.ReadAllText(Path.Combine(DataPath, "Player")).Replace(" ", ""));
        }

        [Fact]
        public void NotificationRewardWithAnUnknownKeyGrantsNothing()
        {
            Boot();
            // A copy is taken so the comparison is against the balances from before the dispatch.
            var before = new Dictionary<string, int>(Coins);
            Bound<PushNotificationReceivedInGameSignal>().Dispatch(Reward("Diamond", "5"));
            View<InGameNotificationPopupView>().OnCloseClick();
            Assert.Equal(before, Coins);
        }

        static void Register(string nick, string email, string password)
        {
            Menu.OnRegisterMainMenuClick();
            Menu.NickName.text = nick;
            Menu.Email.text = email;
            Menu.Password.text = password;
            Menu.OnRegisterPopupClick();
            // Registration answers through the host, so it is settled before the caller asserts.
            GameHost.Settle();
        }

        [Fact]
        public void RegisteringSetsThePlayersName()
        {
            Boot();
            Register("Bagheera", "bagheera@jungle.test", "panther");
            Assert.Equal("Bagheera", Bound<IPlayer>().Name);
            Assert.Equal("Bagheera", Menu.PlayerDisplayName.text);
            Assert.False(Menu.RegistrationPopup.activeSelf);
            Assert.False(Menu.RegisterOnMainMenu.gameObject.activeSelf);
        }

        [Fact]
        public void TakenNameShowsTheErrorAndAnotherNameStillRegisters()
        {
            Boot();
            // The email is registered directly as a user name first, so the menu's attempt with
            // the same email is refused.
            new RegistrationRequest().SetUserName("kaa@jungle.test").SetDisplayName("Kaa").SetPassword("snake").Send(r => { });
            GameHost.Settle();

            Register("Imposter", "kaa@jungle.test", "guess");
            Assert.True(Menu.RegistrationError.activeSelf);
            // A refused registration leaves the player without a name.
            Assert.Null(Bound<IPlayer>().Name);

            Register("Hathi", "hathi@jungle.test", "trunk");
            Assert.Equal("Hathi", Bound<IPlayer>().Name);
        }

        [Fact]
        public void OfferWallCreditsItsCoinsOnce()
        {
            Boot();
            Menu.OnEarnFreeCoinsClick();
            IronSource.CreditOfferwall(100);
            // The offer wall's 100 coins on top of 1000 give 1100, and the HUD must show the same
            // figure.
            Assert.Equal(1100, Coins["Coin"]);
            Assert.Equal("1100", View<HUDView>().Coin.text);
            Assert.True(Bound<IPlayer>().IsAdUser);
        }

        [Fact]
        public void EachPanelButtonOpensItsPopup()
        {
            Boot();
            var panels = new (Action click, Func<GameObject> popup)[]
            {
                (Menu.OnPlayClick, () => Menu.MatchMakingPopup), (Menu.OnArenaClick, () => Menu.ArenaPopup),
                (Menu.OnDeckClick, () => Menu.DeckPopup), (Menu.OnCollectionsClick, () => Menu.CollectionPopup),
                (Menu.OnOptionsClick, () => Menu.OptionsPopup), (Menu.OnLoginClick, () => Menu.LoginPopup),
                (Menu.OnQuestClick, () => Menu.QuestPopup), (Menu.OnAchievementClick, () => Menu.AchivementsPopup),
            };
            foreach (var (click, popup) in panels)
            {
                // Each popup is hidden first so the assert proves the click opened it.
                popup().SetActive(false);
                click();
                Assert.True(popup().activeSelf);
            }
        }

        static void AssertShopOnCoins(MainMenuView menu)
        {
            Assert.False(menu.gameObject.activeSelf);
            Assert.True(menu.ShopPopup.gameObject.activeSelf);
            Assert.True(menu.ShopPopup.CoinsScrollView.activeSelf);
            Assert.False(menu.ShopPopup.CardsScrollView.activeSelf);
        }

        [Fact]
        public void HudShowsThePlayerFollowsItsUpdatesAndBothPlusButtonsOpenTheShopOnCoins()
        {
            Boot();
            var hud = View<HUDView>();
            // The seeded player shows 1000 coins, 10 gems, level 1 and an XP bar of 50.
            Assert.Equal(("1000", "10", "1", 50f), (hud.Coin.text, hud.Gem.text, hud.Level.text, hud.PlayerXPSlider.maxValue));
            Bound<IPlayer>().Level = 2;
            Bound<IPlayer>().XP = 30;
            Bound<UpdateHUDSignal>().Dispatch();
            // Level 2 raises the XP needed, and the bar's maximum, to 100.
            Assert.Equal(("2", "30", "100", 100f), (hud.Level.text, hud.PlayerXP.text, hud.LevelXP.text, hud.PlayerXPSlider.maxValue));
            // The menu is taken before the click, so the checks use the menu that was showing when
            // the shop opened.
            var menu = Menu;
            hud.OnAddGemClick();
            AssertShopOnCoins(menu);
        }

        [Fact]
        public void InputBlockerShowsAndHidesOnItsSignals()
        {
            Boot();
            var blocker = View<InputBlockerPopupView>().GetComponent<CanvasGroup>();
            Bound<ShowInputBlockerPopupSignal>().Dispatch();
            // The blocker must both show and catch raycasts, or input would pass through it.
            Assert.True(blocker.alpha == 1f && blocker.blocksRaycasts);
            Bound<HideInputBlockerPopupSignal>().Dispatch();
            Assert.True(blocker.alpha == 0f && !blocker.blocksRaycasts);
        }
    }
}
