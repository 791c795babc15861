// The host's scene table: what each scene the game loads holds, as the scene assets would. An entry is
// "path=Type": the component of that type (in the game assembly) on the object at that path under the scene's
// root ("" is the root itself, "a/b" a child b of a). A leading '-' keeps the object inactive, as a closed
// popup is. An entry without "=Type" is a plain object; "path=Res/Name.prefab" places an instance of the prefab
// src/Resources/Res/Name.prefab.json there. Views' engine-object fields are wired by name to the scene object of
// the field's name nearest to them (an array field: all of them); "path>Name" gives the object at path a second name.
using System.Collections.Generic;
using System.Linq;

namespace Host
{
    public static class Scenes
    {
        static readonly string[] Loading =
        {
            "=WelraVia.JB.Loading.LoadingBootstrap",
            "LoadingView=WelraVia.JB.Loading.LoadingView",
        };

        static readonly string[] Main =
        {
            "=WelraVia.JB.Main.MainBootstrap",
            "MainView=WelraVia.JB.Main.MainView",
        };

        // The menu and its own popups. HUDView is mediated by MainMenuContext's scan (HUDBootstrap's context maps
        // nothing). Popups are siblings of MainMenuView (the shop hides the menu); closed ones start inactive.
        static readonly string[] MainMenu =
        {
            "=WelraVia.JB.MainMenu.MainMenuBootstrap",
            // before MainMenuView: its mediator sends the hint as it registers
            "ShowHintPopup=ShowHintPopupView",
            "-ShowHintPopup/Notification",
            "MainMenuView=WelraVia.JB.MainMenu.MainMenuView",
            "-MainMenuView/DailyBonusButton",
            "-MainMenuView/FBConnectionSuccess",
            // the tutorial's overlays (steps 00 and 01 of MainMenu_Map_GamePlay, 10 and 11 of MainMenu_Shop)
            "-MainMenuView/TutorialStep00",
            "-MainMenuView/TutorialStep10",
            "-MainMenuView/TutorialStep01",
            "-MainMenuView/TutorialStep11",
            "HUD=WelraVia.JB.HUD.HUDView",
            // the wheel: five slice labels and icons, its turn button with an image (src/Resources/Scenes/SpinnerPopup.prefab.json)
            "SpinnerPopup=Scenes/SpinnerPopup.prefab",
            "-SpinnerBonusWonPopup=WelraVia.JB.Spinner.DailyBonusWonPopupView",
            "-DailyBonusPopup",
            "InGameNotificationPopup=WelraVia.JB.MainMenu.InGameNotificationPopupView",
            "InputBlockerPopup=WelraVia.JB.InputBlockerPopupView",
            "GPGS=GPGS",
            "-ExitPopup=WelraVia.JB.MainMenu.ExitPopupView",
            "-RegistrationPopup",
            "-RegistrationPopup/RegistrationError",
            "-TournamentAlertPopup",
            "-LoginPopup=WelraVia.JB.Login.LoginBootstrap",
            "-LoginPopup=WelraVia.JB.Login.LoginView",
            "-OptionsPopup=WelraVia.JB.Options.OptionsBootstrap",
            "-OptionsPopup=WelraVia.JB.Options.OptionsView",
            "-LeaderboardsPopup",
            "-LoadingPanel",
            // the dialogs Escape closes first (the deck, collection, arena and achievements handle Escape themselves)
            "OptionsPopup>MainMenuDialogsPopup",
            "LoginPopup>MainMenuDialogsPopup",
            "RegistrationPopup>MainMenuDialogsPopup",
            "TournamentAlertPopup>MainMenuDialogsPopup",
            "LeaderboardsPopup>MainMenuDialogsPopup",
        };

        // The popups inside the MainMenu scene, one list per area.
        // The deck popup holds its own DeckBootstrap (DeckContext binds StartDeckSignal and the level-up popup's
        // mediator, MainMenuContext does not); DeckView is on the popup itself, as its Back hides the popup.
        static readonly string[] MainMenuDeck =
        {
            "-DeckPopup=WelraVia.JB.Deck.DeckBootstrap",
            "-DeckPopup=WelraVia.JB.Deck.DeckView",
            "DeckPopup/ActiveCollection=WelraVia.JB.Deck.ActiveCollectionView",
            "-DeckPopup/ActiveCollection/RectTransform/ActiveCharacterView=WelraVia.JB.Deck.ActiveCharacterView",
            "-DeckPopup/ActiveCollection/RectTransform/DeckCharacterView=WelraVia.JB.Deck.DeckCharacterView",
            "-DeckPopup/HealPopup=WelraVia.JB.Deck.HealPopupView",
            "-DeckPopup/UpgradePopup=WelraVia.JB.Deck.LevelUpPopupView",
            "-DeckPopup/GoToShopPopup",
            "-DeckPopup/DeckEmptyPopup",
            "-DeckPopup/ActiveCollection/DeckErrorPopup",
            "DeckPopup/HealPopup>DeckDialogsPopup",
            "DeckPopup/UpgradePopup>DeckDialogsPopup",
            "DeckPopup/GoToShopPopup>DeckDialogsPopup",
            "DeckPopup/DeckEmptyPopup>DeckDialogsPopup",
            "DeckPopup/ActiveCollection/DeckErrorPopup>DeckDialogsPopup",
            "-DeckPopup/TutorialStep0",
            "-DeckPopup/TutorialStep1",
        };
        // The shop popup holds its own ShopBootstrap (ShopContext binds the shop's views and commands), ShopView on
        // the popup itself (its Back hides it). The scroll view's prefabSource is the character card template.
        static readonly string[] MainMenuShop =
        {
            "-ShopPopup=WelraVia.JB.Shop.ShopBootstrap",
            "-ShopPopup=WelraVia.JB.Shop.ShopView",
            "ShopPopup/ShopHUDView=WelraVia.JB.HUD.ShopHUDView",
            "ShopPopup/CardsScrollView=WelraVia.JB.Shop.CharacterCardCollection",
            "ShopPopup/CardsScrollView=UnityEngine.UI.CustomHorizontalScrollView",
            "-ShopPopup/CardsScrollView/prefabSource=WelraVia.JB.Shop.CharacterCardView",
            "ShopPopup/CardsScrollView/prefabSource>CharacterCardView",
            "ShopPopup/CardsScrollView/RectTransform",
            "ShopPopup/CoinsScrollView=WelraVia.JB.Shop.CoinPackCollectionView",
            "-ShopPopup/CoinsScrollView/OffersNotAvailablePopup",
            "-ShopPopup/CoinsScrollView/NoInternetPopup",
            "ShopPopup/CoinsScrollView/RectTransform",
            "ShopPopup/SpellsScrollView=WelraVia.JB.Shop.SpellCollectionView",
            "ShopPopup/SpellsScrollView/RectTransform",
            "ShopPopup/PotionsScrollView=WelraVia.JB.Shop.PotionCollectionView",
            "ShopPopup/PotionsScrollView/RectTransform",
            "-ShopPopup/UnlockPopup=WelraVia.JB.Shop.UnlockPopupView",
            "-ShopPopup/PurchaseSpellsConfirmationPopup=WelraVia.JB.Shop.PurchaseSpellsConfirmationPopupView",
            "-ShopPopup/PurchaseConfirmationPopup=WelraVia.JB.Shop.PurchaseConfirmationPopupView",
            "-ShopPopup/PurchaseCoinsConfirmationPopup=WelraVia.JB.Shop.PurchaseCoinsConfirmationPopupView",
            "-ShopPopup/PurchaseCoinsConfirmationPopup/NointernetPopup",
            "-ShopPopup/NotEnoughCoinsPopup",
            "ShopPopup/NotEnoughCoinsPopup>Popup",
            "-ShopPopup/TutorialStep0",
        };
        // The collection popup holds its own CollectionBootstrap, CollectionView on the popup itself; each info popup is
        // named after the card field that opens it.
        static readonly string[] MainMenuCollection =
        {
            "-CollectionPopup=WelraVia.JB.Collection.CollectionBootstrap",
            "-CollectionPopup=WelraVia.JB.Collection.CollectionView",
            "CollectionPopup/CharactersScrollView=WelraVia.JB.Collection.CharacterCollectionView",
            "-CollectionPopup/CharactersScrollView/CharacterCardView=WelraVia.JB.Collection.CharacterCardView",
            "CollectionPopup/SpellsScrollView=WelraVia.JB.Collection.SpellCollectionView",
            "-CollectionPopup/SpellsScrollView/SpellCardView=WelraVia.JB.Collection.SpellCardView",
            "CollectionPopup/PotionsScrollView=WelraVia.JB.Collection.CollectionPotion",
            "CollectionPopup/PotionsScrollView/PotionCardView=WelraVia.JB.Collection.PotionCardView",
            "-CollectionPopup/CharacterInfoPopup=WelraVia.JB.Collection.CharacterInfoPopupView",
            "-CollectionPopup/SpellInfoPopup=WelraVia.JB.Collection.SpellInfoPopupView",
            "-CollectionPopup/PotionInfoPopup=WelraVia.JB.Collection.PotionInfoPopupView",
            "CollectionPopup/CharacterInfoPopup>CollectionDialogsPopup",
            "CollectionPopup/SpellInfoPopup>CollectionDialogsPopup",
            "CollectionPopup/PotionInfoPopup>CollectionDialogsPopup",
        };
        // QuestsView's slot arrays (0 common, 1 story) name their objects, so the quest popup is a prefab instance.
        static readonly string[] MainMenuQuests = { "-QuestPopup=Scenes/QuestPopup.prefab" };
        static readonly string[] MainMenuAchievements =
        {
            "-AchivementsPopup=WelraVia.JB.Achievements.AchievementsView",
            "-AchivementsPopup/AchievementsItemView=WelraVia.JB.Achievements.AchievementsItemView",
        };
        // The deck and spell pickers the arena's Play opens (MatchMaking's, shared with the other battle popups; they
        // stay active and show or hide through their CanvasGroup), placed first so that they listen before the arena
        // mediator sends them its collections; then the arena popup, its notices closed.
        static readonly string[] MainMenuArena =
        {
            "DeckSelectionPopup=Scenes/DeckSelectionPopup.prefab",
            "SpellSelectionPopup=WelraVia.JB.MatchMaking.SpellSelectionPopupView",
            // the spell list with what mediates it (MainMenuContext maps no ActiveSpellCollectionView; MatchMakingContext does)
            "SpellSelectionPopup/ActiveSpellCollectionView=WelraVia.JB.MatchMaking.MatchMakingBootstrap",
            "SpellSelectionPopup/ActiveSpellCollectionView=WelraVia.JB.Map.ActiveSpellCollectionView",
            "-SpellSelectionPopup/ActiveSpellCollectionView/ActiveSpellView=WelraVia.JB.Map.ActiveSpellView",
            "-SpellSelectionPopup/ActiveSpellCollectionView/InactiveSpellView=WelraVia.JB.Map.InactiveSpellView",
            "SpellSelectionPopup/ActiveSpellCollectionView/RectTransform",
            "-ArenaPopup=WelraVia.JB.Arena.ArenaView",
            "-ArenaPopup/PvPPopup",
            "-ArenaPopup/MultiplayerUnlockedPopup",
        };
        // The PvP popup holds its own MatchMakingBootstrap (so nothing in it is mediated until Play opens it) with the
        // matchmaking view on the popup itself (its Back hides it), its own deck and spell pickers (MatchMakingContext's
        // signals reach only these), the ad panel closed and the "finding an opponent" popup (its LoadingPanel is the menu's).
        static readonly string[] MainMenuMatchMaking =
        {
            "-MatchMakingPopup=WelraVia.JB.MatchMaking.MatchMakingBootstrap",
            "-MatchMakingPopup=WelraVia.JB.MatchMaking.MatchMakingView",
            "MatchMakingPopup/DeckSelectionPopup=Scenes/DeckSelectionPopup.prefab",
            "MatchMakingPopup/SpellSelectionPopup=WelraVia.JB.MatchMaking.SpellSelectionPopupView",
            "MatchMakingPopup/SpellSelectionPopup/ActiveSpellCollectionView=WelraVia.JB.Map.ActiveSpellCollectionView",
            "-MatchMakingPopup/SpellSelectionPopup/ActiveSpellCollectionView/ActiveSpellView=WelraVia.JB.Map.ActiveSpellView",
            "-MatchMakingPopup/SpellSelectionPopup/ActiveSpellCollectionView/InactiveSpellView=WelraVia.JB.Map.InactiveSpellView",
            "MatchMakingPopup/SpellSelectionPopup/ActiveSpellCollectionView/RectTransform",
            "-MatchMakingPopup/AdPanel",
            "MatchMakingPopup/FindingOpponentPopup=WelraVia.JB.MatchMaking.MatchMakingPopupView",
        };
        // The tournament popup stays active (it listens for the menu's Tournament button) and shows through its
        // CanvasGroup; its item templates, leaderboard rows, toast and spinner are in the prefab.
        static readonly string[] MainMenuTournament = { "TournamentPopup=Scenes/TournamentPopup.prefab" };

        // The PvP scene (loaded from the arena): the deck and spell pickers first (they listen before the matchmaking
        // mediator sends them its collections; the spell picker holds the spell list MatchMakingContext mediates), then
        // the matchmaking view and its "finding an opponent" popup.
        static readonly string[] MatchMaking =
        {
            "=WelraVia.JB.MatchMaking.MatchMakingBootstrap",
            "DeckSelectionPopup=Scenes/DeckSelectionPopup.prefab",
            "SpellSelectionPopup=WelraVia.JB.MatchMaking.SpellSelectionPopupView",
            "SpellSelectionPopup/ActiveSpellCollectionView=WelraVia.JB.Map.ActiveSpellCollectionView",
            "-SpellSelectionPopup/ActiveSpellCollectionView/ActiveSpellView=WelraVia.JB.Map.ActiveSpellView",
            "-SpellSelectionPopup/ActiveSpellCollectionView/InactiveSpellView=WelraVia.JB.Map.InactiveSpellView",
            "SpellSelectionPopup/ActiveSpellCollectionView/RectTransform",
            "MatchMakingView=WelraVia.JB.MatchMaking.MatchMakingView",
            "-MatchMakingView/AdPanel",
            "MatchMakingPopup=WelraVia.JB.MatchMaking.MatchMakingPopupView",
            "-MatchMakingPopup/LoadingPanel",
        };

        // The story map: the map view with its areas (field values in src/Resources/Scenes/Map01.prefab.json), the
        // completed-episode list, the popups; the spell popup (with the spell list) opens after the intro.
        static readonly string[] Map01 =
        {
            "=WelraVia.JB.Map.MapBootstrap",
            "MapView=Scenes/Map01.prefab",
            "EpisodesCollectionView=WelraVia.JB.Map.EpisodesCollectionView",
            "-EpisodesCollectionView/EpisodeView=WelraVia.JB.Map.EpisodeView",
            "ConfigurationIssuePopupView=WelraVia.JB.Map.ConfigurationIssuePopupView",
            "-ConfigurationIssuePopupView/VideosNotAvailablePopup",
            "StoryPopupView=WelraVia.JB.Map.StoryPopupView",
            "MapInputBlockerPopupView=WelraVia.JB.Map.MapInputBlockerPopupView",
            "-SpellPopup=WelraVia.JB.Map.SpellPopupView",
            "SpellPopup/ActiveSpellCollectionView=WelraVia.JB.Map.ActiveSpellCollectionView",
            "-SpellPopup/GameObjectsToShowInTutorial",
        };

        // The deck scene (loaded from the map and the arena): the same screen as the MainMenu deck popup.
        static readonly string[] Deck =
        {
            "=WelraVia.JB.Deck.DeckBootstrap",
            "DeckView=WelraVia.JB.Deck.DeckView",
            "DeckView/ActiveCollection=WelraVia.JB.Deck.ActiveCollectionView",
            "-DeckView/ActiveCollection/RectTransform/ActiveCharacterView=WelraVia.JB.Deck.ActiveCharacterView",
            "-DeckView/ActiveCollection/RectTransform/DeckCharacterView=WelraVia.JB.Deck.DeckCharacterView",
            "-DeckView/HealPopup=WelraVia.JB.Deck.HealPopupView",
            "-DeckView/UpgradePopup=WelraVia.JB.Deck.LevelUpPopupView",
            "-DeckView/GoToShopPopup",
            "-DeckView/DeckEmptyPopup",
            "-DeckView/TutorialStep0",
            "-DeckView/TutorialStep1",
            "-DeckView/ActiveCollection/DeckErrorPopup",
            "DeckView/HealPopup>DeckDialogsPopup",
            "DeckView/UpgradePopup>DeckDialogsPopup",
            "DeckView/GoToShopPopup>DeckDialogsPopup",
            "DeckView/DeckEmptyPopup>DeckDialogsPopup",
            "DeckView/ActiveCollection/DeckErrorPopup>DeckDialogsPopup",
        };

        // The post-match level-up (DK7): the deck of heroes with their earned points, the level-up popup, Continue to the map.
        static readonly string[] LevelUp =
        {
            "=WelraVia.JB.LevelUp.LevelUpBootstrap",
            "LevelUpView=WelraVia.JB.LevelUp.LevelUpView",
            "DeckView=WelraVia.JB.LevelUp.DeckView",
            "-DeckView/RectTransform/DeckCharacterView=WelraVia.JB.LevelUp.DeckCharacterView",
            "LevelUpPopupView=WelraVia.JB.LevelUp.LevelUpPopupView",
            "InputBlockerPopupView=WelraVia.JB.InputBlockerPopupView",
        };

        static readonly string[] Leaderboard =
        {
            "=WelraVia.JB.Leaderboard.LeaderboardBootstrap",
            "LeaderboardView=WelraVia.JB.Leaderboard.LeaderboardView",
        };

        static readonly string[] Login =
        {
            "=WelraVia.JB.Login.LoginBootstrap",
            "LoginView=WelraVia.JB.Login.LoginView",
        };

        static readonly string[] Registration =
        {
            "=WelraVia.JB.Registration.RegistrationBootstrap",
            "RegistrationView=WelraVia.JB.Registration.RegistrationView",
        };

        static readonly string[] Options =
        {
            "=WelraVia.JB.Options.OptionsBootstrap",
            "OptionsView=WelraVia.JB.Options.OptionsView",
        };

        // The shop scene (loaded from the shop HUD): the same screen as the MainMenu shop popup, its lists in their tabs.
        static readonly string[] Shop =
        {
            "=WelraVia.JB.Shop.ShopBootstrap",
            "ShopView=WelraVia.JB.Shop.ShopView",
            "ShopView/ShopHUDView=WelraVia.JB.HUD.ShopHUDView",
            "ShopView/CardsScrollView=WelraVia.JB.Shop.CharacterCardCollection",
            "ShopView/CardsScrollView=UnityEngine.UI.CustomHorizontalScrollView",
            "-ShopView/CardsScrollView/CharacterCardView=WelraVia.JB.Shop.CharacterCardView",
            "-ShopView/CardsScrollView/prefabSource=WelraVia.JB.Shop.CharacterCardView",
            "ShopView/CoinsScrollView=WelraVia.JB.Shop.CoinPackCollectionView",
            "-ShopView/CoinsScrollView/OffersNotAvailablePopup",
            "-ShopView/CoinsScrollView/NoInternetPopup",
            "ShopView/SpellsScrollView=WelraVia.JB.Shop.SpellCollectionView",
            "ShopView/PotionsScrollView=WelraVia.JB.Shop.PotionCollectionView",
            "-ShopView/UnlockPopup=WelraVia.JB.Shop.UnlockPopupView",
            "-ShopView/PurchaseSpellsConfirmationPopup=WelraVia.JB.Shop.PurchaseSpellsConfirmationPopupView",
            "-ShopView/PurchaseConfirmationPopup=WelraVia.JB.Shop.PurchaseConfirmationPopupView",
            "-ShopView/PurchaseCoinsConfirmationPopup=WelraVia.JB.Shop.PurchaseCoinsConfirmationPopupView",
            "-ShopView/PurchaseCoinsConfirmationPopup/NointernetPopup",
            "-ShopView/NotEnoughCoinsPopup",
            "ShopView/NotEnoughCoinsPopup>Popup",
            "-ShopView/TutorialStep0",
        };

        // The battle: its objects, field values and positions are the prefab's (src/Resources/Scenes/Game01.prefab.json).
        static readonly string[] Game01 =
        {
            "=WelraVia.JB.Game.GameBootstrap",
            "Battle=Scenes/Game01.prefab",
            "Music=Scenes/GameMusicBG.prefab",
            // the end-of-battle popup's BgMusic is the scene's Music object
            "Battle/WinLossPopup",
            "Music>BgMusic",
        };

        public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
        {
            ["Loading"] = Loading,
            ["Main"] = Main,
            ["Deck"] = Deck,
            ["MainMenu"] = MainMenu.Concat(MainMenuDeck).Concat(MainMenuShop).Concat(MainMenuCollection).Concat(MainMenuQuests)
                .Concat(MainMenuAchievements).Concat(MainMenuArena).Concat(MainMenuMatchMaking).Concat(MainMenuTournament).ToArray(),
            ["Map 01"] = Map01,
            ["Game 01"] = Game01,
            ["MatchMaking"] = MatchMaking,
            ["Leaderboard"] = Leaderboard,
            ["Login"] = Login,
            ["Registration"] = Registration,
            ["Options"] = Options,
            ["Shop"] = Shop,
            ["LevelUp"] = LevelUp,
        };
    }
}
