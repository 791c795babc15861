/*
 * Holds the main menu's scene references and turns its UI button presses into signals for
 * listeners to act on. Most buttons dispatch ClickSignal with a MainMenuType value naming the
 * action. The notification's close and OK buttons have their own signals and play a sound first.
 * None of the public popup, registration or tutorial fields are assigned in this class. Initialize
 * creates ClickSignal and the two notification signals, so it must run before any button handler
 * is called.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.MainMenu
{
    public class MainMenuView : View
    {
        /// <summary>
        /// Null until Initialize runs, like the two notification signals below; a handler fired
        /// earlier would throw a NullReferenceException.
        /// </summary>
        internal Signal<MainMenuType> ClickSignal { get; private set; }
        public Text CoinText;

        public GameObject Notification;
        public Text NotificationText;
        internal Signal NotificationCloseClicked;
        internal Signal NotificationPopupOKClicked;

        // Popups
        public GameObject AchivementsPopup;
        public GameObject DeckPopup;
        /// <summary>
        /// Typed as the shop view and the bonus-won popup view rather than GameObject, so holders
        /// of this view can reach those views' members directly.
        /// </summary>
        public WelraVia.JB.Shop.ShopView ShopPopup;
        public GameObject TournamentAlertPopup;
        public GameObject DailyBonusButton;
        public GameObject DailyBonusPopup;
        public WelraVia.JB.Spinner.DailyBonusWonPopupView SpinnerBonusWonPopup;        
        public GameObject LeaderboardsPopup;
        public GameObject OptionsPopup;
        public GameObject ArenaPopup;
        public GameObject MatchMakingPopup;
        public GameObject CollectionPopup;
        public GameObject LoginPopup;
        public GameObject SpinnerPopup;
        public UnityEngine.UI.Image DailyBonusImage;
        public Text DailyBonusText;
        public GameObject FBConnectionSuccess;
        public UnityEngine.UI.Button FBButton;
        public UnityEngine.UI.Button HintButton;

        public Text ButtonText;

        public GameObject HintPopupList;

        //Registration
        public InputField Email;
        public InputField NickName;
        public InputField Password;
        public Text PlayerDisplayName;
        /// <summary>
        /// Created at construction, unlike the signals set in Initialize, so Update can dispatch it
        /// even before Initialize runs.
        /// </summary>
        internal Signal CheckHintPopup = new Signal();

        public UnityEngine.UI.Button RegisterOnMainMenu;
        public GameObject RegistrationError;
        public GameObject QuestPopup;
        public GameObject LoadingPanel;
        public GameObject RegistrationPopup;        
        public GameObject ExitPopup;
        public GameObject[] AllInteractibleButtons;
        public GameObject[] TutorialStep00;
        public GameObject[] TutorialStep10;
        public GameObject[] TutorialStep01;
        public GameObject[] TutorialStep11;

        public GameObject [] MainMenuDialogsPopup;

        internal void Initialize()
        {
            ClickSignal = new Signal<MainMenuType>();
            NotificationCloseClicked = new Signal();
            NotificationPopupOKClicked = new Signal();
        }

        /// <summary>
        /// Each of these handlers dispatches exactly one MainMenuType value on ClickSignal and does
        /// nothing else; what the press does is decided by ClickSignal's listeners.
        /// </summary>
        public void OnPlayClick()
        {
            ClickSignal.Dispatch(MainMenuType.Play);
        }

        public void OnArenaClick()
        {
            ClickSignal.Dispatch(MainMenuType.Arena);
        }              

        public void OnLoginClick()
        {
            ClickSignal.Dispatch(MainMenuType.Login);
        }

        public void OnRegisterMainMenuClick()
        {
            ClickSignal.Dispatch(MainMenuType.RegisterOnMainMenu);
        }

        public void OnRegisterPopupClick()
        {
            ClickSignal.Dispatch(MainMenuType.RegisterOnPopup);
        }

        public void OnDeckClick()
        {
            ClickSignal.Dispatch(MainMenuType.Deck);
        }

        public void OnCollectionsClick()
        {
            ClickSignal.Dispatch(MainMenuType.Collection);
        }

        public void OnOptionsClick()
        {
            ClickSignal.Dispatch(MainMenuType.Options);
        }

        public void OnExitClick()
        {
            ClickSignal.Dispatch(MainMenuType.Exit);
        }

        public void OnLeaderBoardClick()
        {
            ClickSignal.Dispatch(MainMenuType.LeaderBoard);
        }

        public void OnShopClick()
        {
            ClickSignal.Dispatch(MainMenuType.Shop);
        }

        public void OnStoryClick()
        {
            ClickSignal.Dispatch(MainMenuType.Story);
        }

        public void OnChallengeClick()
        {
            ClickSignal.Dispatch(MainMenuType.Challenge);
        }
        
        public void OnShareClick()
        {
            ClickSignal.Dispatch(MainMenuType.Share);
        }

        public void OnInviteClick()
        {
            ClickSignal.Dispatch(MainMenuType.Invite);
        }

        public void OnFacebookClick()
        {
            ClickSignal.Dispatch(MainMenuType.Facebook);
        }

        public void OnQuestClick()
        {
            ClickSignal.Dispatch(MainMenuType.Quest);
        }

        public void OnAchievementClick()
        {
            ClickSignal.Dispatch(MainMenuType.Achievement);
        }

        public void OnEarnFreeCoinsClick()
        {
            ClickSignal.Dispatch(MainMenuType.EarnFreeCoin);
        }

        public void OnClosePopupClicked()
        {
            ClickSignal.Dispatch(MainMenuType.ClosePopup);
        }

        public void OnDailyBonusClick()
        {
            ClickSignal.Dispatch(MainMenuType.BonusClick);
        }
        public void OnDailyBonusClaim()
        {
            ClickSignal.Dispatch(MainMenuType.BonusClaim);
        }

        public void OnTournamentClick()
        {
            ClickSignal.Dispatch(MainMenuType.Tournament);
        }

        /// <summary>
        /// Plays the ButtonClick sound, while the OK handler below plays Select.
        /// </summary>
        public void OnCloseNotification()
        {
            Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
            NotificationCloseClicked.Dispatch();
        }

        public void OnNotificationPopupOkClicked()
        {
            
            // Loads the prefab and instantiates a new copy on each press.
            Instantiate(Resources.Load("AudioPrefabs/Select"));
            NotificationPopupOKClicked.Dispatch();
        }

        /// <summary>
        /// Hides the tournament alert directly without dispatching anything, so no listener learns
        /// that it was closed.
        /// </summary>
        public void OnTournamentWaringClose()
        {
            TournamentAlertPopup.SetActive(false);
        }

        public void OnHintButtonClick()
        {
            ClickSignal.Dispatch(MainMenuType.HintButton);
        }

        /// <summary>
        /// Dispatches CheckHintPopup every frame, so each listener on it runs once per frame and
        /// should stay cheap.
        /// </summary>
        public void Update()
        {
            CheckHintPopup.Dispatch();
        }
    }
}
