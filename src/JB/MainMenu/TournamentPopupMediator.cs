/*
 * Drives the tournament popup: it requests the tournament lists, builds one TournamentItemView per
 * tournament ID from the view's two prefabs, and routes item clicks to registration, play, reward
 * claim or the leaderboard panel. Requests go out through TournamentActionSignal and
 * GetLeaderboardSignal, and answers come back on response signals whose handlers fill or reopen
 * the view. The two item dictionaries on TournamentPopupView are the shared state, and
 * RefreshTournamentList decides from them which items are visible. Playing takes two steps: a play
 * click stores SelectedTournamentID and opens deck selection, then spell selection sends the Play
 * action with that ID.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Welravia.Modules.Tournament.Signals;
using Welravia.Modules.Tournament;
using System.Collections.Generic;
using System.Linq;
using Welravia.Modules.Leaderboard;
using WelraVia.JB.MatchMaking;
using Welravia.Modules.PushNotifications;
using WelraVia.JB.Deck;
using WelraVia.JB.Collection;
using Welravia.Modules.DataSync;
using WelraVia.JB.Episodes;
using Reward = Welravia.Modules.Tournament.Reward;


namespace WelraVia.JB.MainMenu
{

    [Mediates(typeof(TournamentPopupView))]
    public class TournamentPopupMediator : Mediator
    {
        [Inject]
        public TournamentPopupView TournamentPopupView { get; set; }

        [Inject]
        public ShowTournamentPopupSignal ShowTournamentPopupSignal { get; set; }

        [Inject]
        public TournamentActionSignal TournamentActionSignal { get; set; }

        [Inject]
        public PlayerRegisteredTournamentListResponseObtainedSignal PlayerRegisteredTournamentListResponseObtainedSignal { get; set; }

        [Inject]
        public RegistrableTournamentListResponseObtainedSignal RegistrableTournamentListResponseObtainedSignal { get; set; }

        [Inject]
        public PlayTournamentResponseObtainedSignal PlayTournamentResponseObtainedSignal { get; set; }
        [Inject]
        public ShowDeckSelectionPopupSignal ShowDeckSelectionPopupSignal { get; set; }
        [Inject]
        public SetActiveCollectionSignal SetActiveCollectionSignal { get; set; }
        [Inject]
        public SetActiveSpellCollectionSignal SetActiveSpellCollectionSignal { get; set; }
        [Inject]
        public IActiveCharacterCollection  ActiveCharacterCollection{ get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public SetLeftCountSignal SetLeftCountSignal { get; set; }
        [Inject]
        public IActiveSpellCollection ActiveSpellCollection { get; set; }
        [Inject]
        public SpellsSelectedSignal SpellsSelectedSignal { get; set; }
        [Inject]
        public SetNewMultiplayerBattleSignal SetNewMultiplayerBattleSignal { get; set; }
        [Inject]
        public GetLeaderboardSignal GetLeaderboardSignal { get; set; }
        [Inject]
        public LeaderboardResponseObtainedSignal LeaderboardResponseObtainedSignal { get; set; }

        [Inject]
        public PushNotificationReceivedInGameSignal PushNotificationReceivedInGameSignal { get; set; }

        [Inject]
        public TournamentRewardClaimResponseObtainedSignal TournamentRewardClaimResponseObtainedSignal { get; set; }
        [Inject]
        public UpdateHUDSignal UpdateHUDSignal { get; set; }

        [Inject]
        public SendActiveDeckSignal SendActiveDeckSignal { get; set; }

        [Inject]
        public RemoveFromPlayerConsumablesSignal RemoveFromPlayerConsumablesSignal { get; set; }

        [Inject]
        public IEpisode Episode { get; set; }

        /// <summary>
        /// Calls TournamentPopupView.Initialize before attaching to the view's signals; the last
        /// two dispatches pass the injected character and spell collections on once every listener
        /// is in place.
        /// </summary>
        public override void OnRegister()
        {
            TournamentPopupView.Initialize();
            ShowTournamentPopupSignal.AddListener(ShowPopup);
            PlayerRegisteredTournamentListResponseObtainedSignal.AddListener(OnRegisteredTournamentResponse);
            RegistrableTournamentListResponseObtainedSignal.AddListener(OnRegistrableTournamentResponse);
            TournamentPopupView.CloseClickedSignal.AddListener(OnCloseClick);
            TournamentPopupView.LeaderboardBackClickedSignal.AddListener(OnLeaderboardBackClick);
            PlayTournamentResponseObtainedSignal.AddListener(OnPlayTournamentResponse);
            SpellsSelectedSignal.AddListener(OnSpellSelection);
            TournamentRewardClaimResponseObtainedSignal.AddListener(OnRewardClaimResponse);
            LeaderboardResponseObtainedSignal.AddListener(OnLeaderboardResponse);
            SetActiveCollectionSignal.Dispatch(ActiveCharacterCollection);
            SetActiveSpellCollectionSignal.Dispatch(ActiveSpellCollection);
        }

        bool CheckForNetwork()
        {
            return true;
        }

        /// <summary>
        /// Coroutine that shows the no-network toast, waits 1 or 2 whole seconds (Random.Range with
        /// ints excludes the upper bound 3), then starts loading the MainMenu scene.
        /// </summary>
        public System.Collections.IEnumerator RedirectToMainMenu()
        {
            TournamentPopupView.ToastMessage.text = "No network connection";
            TournamentPopupView.Toast.SetActive(true);
            yield return new WaitForSeconds(Random.Range(1, 3));
            Application.LoadLevelAsync("MainMenu");
        }
#region TournamentRewardClaim
        /// <summary>
        /// Static handler: it finds the live mediator with FindObjectOfType when the signal fires
        /// and forwards to it, so a TournamentPopupMediator must exist in the loaded scene at that
        /// moment.
        /// </summary>
        static void OnRewardClaimResponse(Reward reward)
        {
            TournamentPopupMediator mediator = GameObject.FindObjectOfType<TournamentPopupMediator>();
            mediator.HandleRewardClaimResponse(reward);
        }

        /// <summary>
        /// Turns a claimed reward into an in-game push notification, then reopens the popup, which
        /// requests all tournaments again. Example: RewardValue 100 and RewardType Coins give the
        /// title "&lt;message&gt;, You got 100 Coins" and MessageId "TR100".
        /// </summary>
        private void HandleRewardClaimResponse(Reward reward)
        {
            string rewardType = reward.RewardType;
            string rewardValue = reward.RewardValue.ToString();
            InGamePushNotification notification = new InGamePushNotification()
            {
                TickerText = "TournamentReward",
                Title = reward.RewardMessage + ", You got " + reward.RewardValue.ToString() + " " + reward.RewardType,
                Subtitle = "xyz",
                MessageId = "TR" + reward.RewardValue.ToString(),
                MessageData = new Dictionary<string, string>{
                    {"notificationType", "TournamentReward"},
                    {"type", rewardType},
                    {"value", rewardValue}
                }
            };
            PushNotificationReceivedInGameSignal.Dispatch(notification);
            ShowPopup();
        }

#endregion TournamentRewardClaim

        /// <summary>
        /// Acts only in the MainMenu scene and only when OnTournamentPlayClick has set the episode
        /// type to Tournament. It sends the active deck before the Play action, which carries the
        /// ID stored on the play click.
        /// </summary>
        private void OnSpellSelection()
        {
            if (Application.loadedLevelName == "MainMenu" && Episode.EpisodeType == EpisodeType.Tournament) {
                SendActiveDeckSignal.Dispatch();
                TournamentActionSignal.Dispatch(TournamentAction.Play, SelectedTournamentID);
                ShowLoading();
            }
        }
#region TournamentLeaderboard

        /// <summary>
        /// Same static lookup-and-forward pattern as OnRewardClaimResponse, for leaderboard rows.
        /// </summary>
        static void OnLeaderboardResponse(List<LeaderboardItem> leaderboardItems)
        {
            TournamentPopupMediator mediator = GameObject.FindObjectOfType<TournamentPopupMediator>();
            mediator.HandleLeaderboardResponse(leaderboardItems);
        }
        private void HandleLeaderboardResponse(List<LeaderboardItem> leaderboardItems)
        {
            // Fills rows up to the shortest of the three label arrays and the item list. Example:
            // 10 label rows and 3 items fill rows 0 to 2 and leave rows 3 to 9 with their previous
            // text.
            for (int i = 0; i < TournamentPopupView.PlayerNames.Length && i < TournamentPopupView.Ranks.Length && i < TournamentPopupView.Win_Loss.Length && i < leaderboardItems.Count; i++)
            {
                TournamentPopupView.PlayerNames[i].text = leaderboardItems[i].Name;
                TournamentPopupView.Ranks[i].text = leaderboardItems[i].Rank;
                TournamentPopupView.Win_Loss[i].text = string.Format("{0} / {1}", leaderboardItems[i].Wins, leaderboardItems[i].Losses);
            }
            // Clears the overlay that OnTournamentItemClick showed.
            HideLoading();
        }
#endregion TournamentLeaderboard

#region TournamentBattle

        static void OnPlayTournamentResponse(IOpponent opponent, bool isOpponentAvailable, string message)
        {
            TournamentPopupMediator mediator = GameObject.FindObjectOfType<TournamentPopupMediator>();
            mediator.HandlePlayResponse(opponent, isOpponentAvailable, message);
        }

        /// <summary>
        /// Either way the list is refreshed, which also hides the loading overlay. On a match, the
        /// battle is set up as a tournament multiplayer battle before the game scene starts
        /// loading; otherwise the server message is shown as a toast.
        /// </summary>
        private void HandlePlayResponse(IOpponent opponent, bool isOpponentAvailable, string message)
        {
            if (opponent != null && isOpponentAvailable == true)
            {
                SetNewMultiplayerBattleSignal.Dispatch(EpisodeType.Tournament, true);
                StartGame();
                RefreshTournamentList();
            }
            else
            {
                TournamentPopupView.ToastMessage.text = message;
                TournamentPopupView.Toast.SetActive(true);
                RefreshTournamentList();
            }
        }

        /// <summary>
        /// Starts the async load of the "Game 01" scene and hands the operation to
        /// ProcessOperation, which keeps the overlay up while it loads.
        /// </summary>
        public void StartGame()
        {
            ShowLoading();
            AsyncOperation asyncOperation = Application.LoadLevelAsync("Game 01");
            StartCoroutine(ProcessOperation(asyncOperation));
        }

        /// <summary>
        /// True while ProcessOperation is waiting on a scene load.
        /// </summary>
        public bool InProgress = false;

        private System.Collections.IEnumerator ProcessOperation(AsyncOperation asyncOperation)
        {
            InProgress = true;
            ShowLoading();
            // Polls once per frame until progress reaches 0.98, then clears InProgress and hides
            // the overlay.
            while (asyncOperation.progress < 0.98f)
                yield return null;
            InProgress = false;
            HideLoading();
        }
#endregion TournamentBattle

        /// <summary>
        /// Tournament picked by the last play click; it is empty until OnTournamentPlayClick sets
        /// it, and OnSpellSelection reads it.
        /// </summary>
        string SelectedTournamentID = string.Empty;

        /// <summary>
        /// Builds an item from the RegistrableTournament prefab for each ID not already in
        /// RegistrableTournaments; items already present keep the data they were created with.
        /// </summary>
        private void OnRegistrableTournamentResponse(List<TournamentDetails> tournamentList)
        {
            HideLoading();
            foreach (TournamentDetails tournamentDetails in tournamentList)
            {
                if (!TournamentPopupView.RegistrableTournaments.ContainsKey(tournamentDetails.ID)) {
                    TournamentItemView tournamentItem = GameObject.Instantiate<TournamentItemView>(TournamentPopupView.RegistrableTournament);
                    tournamentItem.TournamentName.text = tournamentDetails.Name;
                    tournamentItem.ID = tournamentDetails.ID;
                    tournamentItem.TimeLeft.text = GetTimeLeft(tournamentDetails.RegistrationTimeLeft);
                    tournamentItem.PrizeText.text = tournamentDetails.Prize.ToString();
                    tournamentItem.RegistrationFeeType = tournamentDetails.RegistrationFeeType;
                    tournamentItem.PrizeType = tournamentDetails.PrizeType;
                    tournamentItem.RegistrationFee.text = tournamentDetails.RegistrationFee.ToString();
                    // Prize and fee icons are loaded from Resources by their type names, from two
                    // different folders.
                    tournamentItem.PrizeImage.sprite = Resources.Load<Sprite>("JB/PotionPackSprites/" + tournamentDetails.PrizeType);
                    tournamentItem.RegistrationFeeImage.sprite = Resources.Load<Sprite>("JB/Sprites/"+tournamentDetails.RegistrationFeeType);
                    tournamentItem.transform.SetParent(TournamentPopupView.Container, false);
                    // Initialize creates the item's signals, so it has to run before the
                    // AddListener calls below; calling it again later would replace the signals
                    // and drop these listeners.
                    tournamentItem.Initialize();
                    // On registrable items, the body click opens the leaderboard and the main
                    // button registers.
                    tournamentItem.TournamentItemClickedSignal.AddListener(OnTournamentItemClick);
                    tournamentItem.TournamentButtonClickedSignal.AddListener(OnTournamentRegisterClick);
                    TournamentPopupView.RegistrableTournaments.Add(tournamentItem.ID, tournamentItem);
                }
            }
            // Visibility is decided here, so a tournament that is also in the registered list
            // stays hidden.
            RefreshTournamentList();
        }

        /// <summary>
        /// Same build-once-per-ID step as the registrable list, using the
        /// PlayerRegisteredTournament prefab, but the countdown shown is TimeLeft rather than
        /// RegistrationTimeLeft; the overlay is hidden by RefreshTournamentList at the end.
        /// </summary>
        private void OnRegisteredTournamentResponse(List<TournamentDetails> tournamentList)
        {
            foreach (TournamentDetails tournamentDetails in tournamentList)
            {
                if (!TournamentPopupView.RegisteredTournaments.ContainsKey(tournamentDetails.ID)) {
                    TournamentItemView tournamentItem = GameObject.Instantiate<TournamentItemView>(TournamentPopupView.PlayerRegisteredTournament);
                    tournamentItem.TournamentName.text = tournamentDetails.Name;
                    tournamentItem.ID = tournamentDetails.ID;
                    tournamentItem.TimeLeft.text = GetTimeLeft(tournamentDetails.TimeLeft);
                    tournamentItem.PrizeText.text = tournamentDetails.Prize.ToString();
                    tournamentItem.PrizeImage.sprite = Resources.Load<Sprite> ("JB/PotionPackSprites/" + tournamentDetails.PrizeType);
                    tournamentItem.RegistrationFee.text = tournamentDetails.RegistrationFee.ToString();
                    tournamentItem.RegistrationFeeType = tournamentDetails.RegistrationFeeType;
                    // Once registration has closed (RegistrationTimeLeft 0 or less), the play and
                    // leaderboard buttons appear; while it is still open, only the prize is shown.
                    if (tournamentDetails.RegistrationTimeLeft <= 0)
                    {
                        tournamentItem.TournamentItemButton.gameObject.SetActive(true);
                        tournamentItem.LeaderboardButton.gameObject.SetActive(true);
                    }
                    else
                    {
                        tournamentItem.Prize.SetActive(true);
                    }
                    // TimeLeft 0 or less adds the claim button. Example: RegistrationTimeLeft -10
                    // and TimeLeft 0 show play, leaderboard and claim together.
                    if (tournamentDetails.TimeLeft <= 0)
                    {
                        tournamentItem.TournamentClaimButton.gameObject.SetActive(true);
                    }
                    tournamentItem.transform.SetParent(TournamentPopupView.Container, false);
                    tournamentItem.Initialize();
                    tournamentItem.TournamentItemClickedSignal.AddListener(OnTournamentItemClick);
                    // On registered items the main button means play rather than register.
                    tournamentItem.TournamentButtonClickedSignal.AddListener(OnTournamentPlayClick);
                    tournamentItem.TournamentClaimClickedSignal.AddListener(OnClaimRewardClick);
                    TournamentPopupView.RegisteredTournaments.Add(tournamentItem.ID, tournamentItem);
                }
            }
            RefreshTournamentList();
        }

        /// <summary>
        /// Sends the claim and marks the item claimed straight away, so every later
        /// RefreshTournamentList keeps it hidden.
        /// </summary>
        void OnClaimRewardClick(TournamentItemView tournamentItem)
        {
            ShowLoading();
            TournamentActionSignal.Dispatch(TournamentAction.Claim, tournamentItem.ID);
            tournamentItem.IsRewardClaimed = true;
            ShowLoading();
        }

        /// <summary>
        /// Hides every item, then shows registered items not yet claimed and registrable items
        /// whose ID is not also registered. Example: ID A in both dictionaries shows only its
        /// registered copy, and a registered B with IsRewardClaimed true stays hidden. It ends by
        /// hiding the overlay.
        /// </summary>
        private void RefreshTournamentList()
        {
            CheckForNetwork();
            foreach (KeyValuePair<string, TournamentItemView> tournamentEntry in TournamentPopupView.RegisteredTournaments)
            {
                tournamentEntry.Value.gameObject.SetActive(false);
            }

            foreach (KeyValuePair<string, TournamentItemView> tournamentEntry in TournamentPopupView.RegistrableTournaments)
            {

                tournamentEntry.Value.gameObject.SetActive(false);
            }

            foreach (KeyValuePair<string, TournamentItemView> tournamentEntry in TournamentPopupView.RegisteredTournaments)
            {
                if (!tournamentEntry.Value.IsRewardClaimed)
                {
                    tournamentEntry.Value.gameObject.SetActive(true);
                }
            }

            foreach (KeyValuePair<string, TournamentItemView> tournamentEntry in TournamentPopupView.RegistrableTournaments)
            {
                if (!TournamentPopupView.RegisteredTournaments.ContainsKey(tournamentEntry.Key))
                {
                    tournamentEntry.Value.gameObject.SetActive(true);
                }
            }
            HideLoading();
        }

        private void OnTournamentRegisterClick(TournamentItemView tournamentItem)
        {
            // Compares the player's balance of the fee's consumable type with the fee parsed back
            // from the item's label, so the label must hold a plain integer. Example: balance 50
            // and label "30" pass, 30 is removed and the HUD updated; balance 20 gets the toast
            // instead.
            if (Player.Consumables[tournamentItem.RegistrationFeeType] >= int.Parse(tournamentItem.RegistrationFee.text))
            {
                RemoveFromPlayerConsumablesSignal.Dispatch(tournamentItem.RegistrationFeeType, int.Parse(tournamentItem.RegistrationFee.text));
                UpdateHUDSignal.Dispatch();
                TournamentActionSignal.Dispatch(TournamentAction.Register, tournamentItem.ID);
                // Requesting all tournaments again brings back the registered list, after which
                // RefreshTournamentList hides the registrable copy of this ID.
                TournamentActionSignal.Dispatch(TournamentAction.GetAllTournaments, string.Empty);
                ShowLoading();
            }
            else
            {
                TournamentPopupView.ToastMessage.text = "Not enough currency to register";
                TournamentPopupView.Toast.SetActive(true);
            }
        }

        /// <summary>
        /// Requests the leaderboard rows, copies the item's header data into the leaderboard panel,
        /// and slides the panel in with MoveRight; OnLeaderboardBackClick plays MoveLeft to return.
        /// The overlay stays until HandleLeaderboardResponse hides it.
        /// </summary>
        private void OnTournamentItemClick(TournamentItemView tournamentItem)
        {
            GetLeaderboardSignal.Dispatch(tournamentItem.ID);
            TournamentPopupView.LeaderboardHeader.text = tournamentItem.TournamentName.text;
            TournamentPopupView.TournamentEndTime.text = tournamentItem.TimeLeft.text;
            TournamentPopupView.TournamentPrize.text = tournamentItem.PrizeText.text;
            TournamentPopupView.TournamentPrizeImage.sprite = tournamentItem.PrizeImage.sprite;
            TournamentPopupView.Toggle.SetTrigger("MoveRight");
            //Loading
            ShowLoading();
        }

        void OnLeaderboardBackClick()
        {
            TournamentPopupView.Toggle.SetTrigger("MoveLeft");
        }

        private void OnTournamentPlayClick(TournamentItemView tournamentItem)
        {
            // The episode is a tournament from here on, so the spell selection that follows plays it.
            SetNewMultiplayerBattleSignal.Dispatch(EpisodeType.Tournament, true);
            ShowDeckSelectionPopupSignal.Dispatch();
            // Sends 5 minus the player's character count; for example, 3 characters send 2.
            SetLeftCountSignal.Dispatch(5 - Player.Characters.Count);
            // Kept so OnSpellSelection can send Play for this tournament after deck selection.
            SelectedTournamentID = tournamentItem.ID;
        }

        private string GetTimeLeft(long time)
        {
            // The long is cast to int before dividing, and integer division rounds down toward
            // zero: 90000 s is 25 hours, giving "~1 days"; 7200 s gives "~2 hr"; 0, or a negative
            // above -3600, gives "~0 hr".
            int hours = (int)time / 3600;
            var timeUnit = hours / 24 >= 1 ? " days" : " hr";
            var timePrefix = "~";
            var timeQuantity = (hours / 24 >= 1 ? (hours / 24).ToString() : hours.ToString());
            return string.Format("{0}{1}{2}", timePrefix, timeQuantity, timeUnit);
        }

        /// <summary>
        /// Shows the popup with the loading overlay and asks for all tournaments; the overlay is
        /// hidden when the list responses reach RefreshTournamentList.
        /// </summary>
        private void ShowPopup()
        {
            CheckForNetwork();
            TournamentPopupView.Show();
            ShowLoading();
            TournamentActionSignal.Dispatch(TournamentAction.GetAllTournaments, string.Empty);
            ShowLoading();
        }

        void HideLoading()
        {
            TournamentPopupView.Loading.SetActive(false);
        }

        void ShowLoading()
        {
            // Unlike HideLoading, this checks that the view and its Loading object exist before
            // touching them.
            if (TournamentPopupView != null && TournamentPopupView.Loading != null)
            {
                TournamentPopupView.Loading.SetActive(true);
            }
        }

        void OnCloseClick()
        {
            TournamentPopupView.Hide();
        }

        /// <summary>
        /// Detaches listeners from the injected response signals, and from the button and claim
        /// signals of the items in both dictionaries.
        /// </summary>
        public override void OnRemove()
        {
            ShowTournamentPopupSignal.RemoveListener(ShowPopup);
            PlayerRegisteredTournamentListResponseObtainedSignal.RemoveListener(OnRegisteredTournamentResponse);
            RegistrableTournamentListResponseObtainedSignal.RemoveListener(OnRegistrableTournamentResponse);
            PlayTournamentResponseObtainedSignal.RemoveListener(OnPlayTournamentResponse);
            SpellsSelectedSignal.RemoveListener(OnSpellSelection);
            TournamentPopupView.LeaderboardBackClickedSignal.RemoveListener(OnLeaderboardBackClick);
            TournamentRewardClaimResponseObtainedSignal.RemoveListener(OnRewardClaimResponse);
            LeaderboardResponseObtainedSignal.RemoveListener(OnLeaderboardResponse);
            foreach (KeyValuePair<string, TournamentItemView> tournamentEntry in TournamentPopupView.RegisteredTournaments)
            {                
                tournamentEntry.Value.TournamentButtonClickedSignal.RemoveListener(OnTournamentPlayClick);
                tournamentEntry.Value.TournamentClaimClickedSignal.RemoveListener(OnClaimRewardClick);
            }

            foreach (KeyValuePair<string, TournamentItemView> tournamentEntry in TournamentPopupView.RegistrableTournaments)
            {
                tournamentEntry.Value.TournamentButtonClickedSignal.RemoveListener(OnTournamentRegisterClick);
            }

        }
    }
}
