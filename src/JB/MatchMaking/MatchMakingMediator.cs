/*
 * Runs the multiplayer challenge screen. On open it pushes the active collections and deck data
 * out, shows the player's coin, gem and honor point balances, and reacts to the view's challenge,
 * back and ad buttons. A challenge stores the chosen currency in Configuration. If the balance is
 * below the entry amount it opens the ad panel; otherwise it resets to deck 0 and opens deck
 * selection. The entry amount is not taken here but later, when Continue is clicked on the spell
 * selection popup, and a successful rewarded video credits that amount and opens deck selection
 * the same way.
 */
using System;
using System.Linq;
using WelraVia.JB.Arena;
using WelraVia.JB.Collection;
using WelraVia.JB.MultiDeck;
using WelraVia.JB.ShowHintPopup;
using JalbeTec.Global.Utilities;
using JalbeTec.Plugin.Android;
using Welravia.Analytics;
using Welravia.Analytics.Models;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using GameSparks.Core;
using GameSparks.RT;
using WelraVia.JB.Episodes;
using WelraVia.JB.Deck;
using Welravia.Modules.DataSync;
using Welravia.RewardedMoments.Signals;
using WelraVia.JB.MainMenu;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.MatchMaking
{
    [Mediates(typeof(MatchMakingView))]
    public class MatchMakingMediator : Mediator
    {
        [Inject]
        public MatchMakingView MatchMakingView { get; set; }

        [Inject]
        public SetActiveCollectionSignal SetActiveCollectionSignal { get; set; }

        [Inject]
        public SetActiveSpellCollectionSignal SetActiveSpellCollectionSignal { get; set; }

        [Inject]
        public ShowDeckSelectionPopupSignal ShowDeckSelectionPopupSignal { get; set; }

        [Inject]
        public IActiveCharacterCollection ActiveCharacterCollection { get; set; }

        [Inject]
        public IActiveSpellCollection ActiveSpellCollection { get; set; }

        [Inject]
        public SetNewMultiplayerBattleSignal SetNewMultiplayerBattleSignal { get; set; }

        [Inject]
        public SetLeftCountSignal SetLeftCountSignal { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public SendAnalyticsSignal SendAnalyticsSignal { get; set; }

        [Inject]
        public EarnRewardSignal EarnRewardSignal { get; set; }

        [Inject]
        public RewardEarnSuccessSignal RewardEarnSuccessSignal { get; set; }

        [Inject]
        public SendActiveCollectionSignal SendDataToServerSignal { get; set; }

        [Inject]
        public RemoveFromPlayerConsumablesSignal RemoveFromPlayerConsumablesSignal { get; set; }

        [Inject]
        public IConfiguration Configuration { get; set; }

        [Inject]
        public AddToPlayerConsumablesSignal AddToPlayerConsumablesSignal { get; set; }

        [Inject]
        public IArena Arena { get; set; }

        [Inject]
        public DestroyPrevDeckCards DestroyPrevDeckCards { get; set; }

        [Inject]
        public GetMultiDeckSignal multiDeckSignal { get; set; }

        [Inject]
        public IMultiDeck multiDeck { get; set; }
		
		[Inject]
		public VisitMatchMakingSignal visitMatchMakingSignal{get;set;}

        public override void OnRegister()
        {
			SendDataToServerSignal.Dispatch ();
            // Initialize creates the view's signals, so it has to run before any AddListener call
            // on them below; until then those signal properties are null.
            MatchMakingView.Initialize();
            UpdateConsumables();
            this.MatchMakingView.ChallengePlayerClickedSignal.AddListener(OnChallengeClick);
            MatchMakingView.BackClickedSignal.AddListener(OnBackClick);
            SetActiveCollectionSignal.Dispatch(ActiveCharacterCollection);
            SetActiveSpellCollectionSignal.Dispatch(ActiveSpellCollection);
            MatchMakingView.AdCancelClickedSignal.AddListener(OnAdCancelClick);
            MatchMakingView.AdClickedSignal.AddListener(OnAdClick);
            RewardEarnSuccessSignal.AddListener(OnRewardSuccess);
            // The flag is true exactly when no arena levels remain, the same test
            // MatchMakingPopupMediator.StartSimulation uses to choose real-time matchmaking over a
            // timed simulated match.
            if (Arena.NumberOfLevelsRemaining <= 0)
            {
                SetNewMultiplayerBattleSignal.Dispatch(EpisodeType.Multiplayer, true);
            }
            else
            {
                SetNewMultiplayerBattleSignal.Dispatch(EpisodeType.Multiplayer, false);
            }
            SendAnalyticsSignal.Dispatch(new EventHit("Multiplayer", "Open PVP scene", "Multiplayer"));
			visitMatchMakingSignal.AddListener (VisitMatchMaking);
        }

        /// <summary>
        /// Reads the three balances by key from Player.Consumables; it runs on open and again on
        /// each challenge click, so the labels show current amounts when the check is made.
        /// </summary>
        private void UpdateConsumables()
        {
            MatchMakingView.PlayerCoins.text = Player.Consumables["Coin"].ToString();
            MatchMakingView.PlayerGems.text = Player.Consumables["Gem"].ToString();
            MatchMakingView.PlayerHonorPoints.text = Player.Consumables["HonorPoint"].ToString();
        }

        /// <summary>
        /// Requests a rewarded video under the location "DefaultRewardedVideo"; the outcome arrives
        /// through RewardEarnSuccessSignal, and OnRewardSuccess reacts only to that same location.
        /// </summary>
        private void OnAdClick()
        {
            GameObject.Instantiate(UnityEngine.Resources.Load("AudioPrefabs/ButtonClick"));
            SendAnalyticsSignal.Dispatch(new EventHit("Multiplayer", "Ad clicked to play PVP", "Multiplayer"));
            EarnRewardSignal.Dispatch("DefaultRewardedVideo");
        }

        private void OnAdCancelClick()
        {
            GameObject.Instantiate(UnityEngine.Resources.Load("AudioPrefabs/ButtonClick"));
            SendAnalyticsSignal.Dispatch(new EventHit("Multiplayer", "Ad popup closed", "Multiplayer"));
            MatchMakingView.AdPanel.SetActive(false);
        }

        /// <summary>
        /// Every reward success reaches this handler, so anything from another location is ignored.
        /// It closes the ad panel, opens deck selection with deck 0 active, and credits the
        /// configured entry amount in the stored currency. Because
        /// SpellSelectionPopupMediator.OnContinueClick later charges that same amount, a player who
        /// was short keeps the balance they had before the ad once Continue is clicked.
        /// </summary>
        private void OnRewardSuccess(string gameLocation)
        {
            if (gameLocation == "DefaultRewardedVideo")
            {
                MatchMakingMediator mediator = UnityEngine.Object.FindObjectOfType<MatchMakingMediator>();
                mediator.MatchMakingView.AdPanel.SetActive(false);
                DestroyPrevDeckCards.Dispatch();
                mediator.ShowDeck();
                // Deck 0 is made active and its index sent on GetMultiDeckSignal, matching the
                // path in OnChallengeClick when the balance suffices.
                byte value = multiDeck.SetActiveDeckIndex(0);
                multiDeckSignal.Dispatch (value);
                // After an ad, the player is credited the entry amount of the currency chosen in
                // OnChallengeClick.
                mediator.AddToPlayerConsumablesSignal.Dispatch(mediator.Configuration.CurrencyTypeForMultiplayer, mediator.Configuration.CurrencyTypeForMultiplayer == "Coin" ? mediator.Configuration.CoinNeededForMultiplayer : mediator.Configuration.GemNeededForMultiplayer);
                mediator.SendAnalytics();
                JalbeTec.Singleton.GenericSingleton<AndroidService>.agent.adjust.TrackAdjustEvent("WatchVideoAdArena");
            }
        }

        private void SendAnalytics()
        {
            SendAnalyticsSignal.Dispatch(new EventHit("Multiplayer", "PVP ad success, deck selection opened", "Multiplayer"));
        }

        private void OnBackClick()
        {
            GameObject.Instantiate(UnityEngine.Resources.Load("AudioPrefabs/ButtonClick"));
            this.MatchMakingView.gameObject.SetActive(false);
        }

        /// <summary>
        /// Opens the deck selection popup and empties the player's chosen characters and names, so
        /// selection starts from none. SetLeftCount is computed after the clears, so it always
        /// receives 6 - 0 = 6; the log line runs before the clears and reports the count being
        /// discarded.
        /// </summary>
        private void ShowDeck()
        {
            ShowDeckSelectionPopupSignal.Dispatch();
            Debug.Log(Player.Characters.Count + " ==> characters count");
            Player.Characters.Clear();
            Player.CharacterNames.Clear();
            SetLeftCountSignal.Dispatch(6 - Player.Characters.Count);
        }

        /// <summary>
        /// currency is the string sent by the view, "Coin" or "Gem", and anything other than "Coin"
        /// takes the gem path. It is stored in Configuration first so OnRewardSuccess and
        /// SpellSelectionPopupMediator.OnContinueClick credit or charge the same currency.
        /// </summary>
        private void OnChallengeClick(string currency)
        {
            GameObject.Instantiate(UnityEngine.Resources.Load("AudioPrefabs/ButtonClick"));
            Configuration.CurrencyTypeForMultiplayer = currency;
            UpdateConsumables();
            if (currency == "Coin")
            {
                // A balance below the entry amount opens the ad panel instead of deck selection:
                // with an entry amount of 200, a balance of 150 coins opens the panel, while
                // exactly 200 goes on to deck selection.
                if (Player.Consumables["Coin"] < Configuration.CoinNeededForMultiplayer)
                {
                    MatchMakingView.AdPanel.SetActive(true);
                }
                else
                {
                    // Clears cards left from an earlier deck before the popup opens; no currency
                    // is taken on this path, the charge happens in
                    // SpellSelectionPopupMediator.OnContinueClick.
                    DestroyPrevDeckCards.Dispatch();
                    ShowDeck();
                    byte value = multiDeck.SetActiveDeckIndex(0);
                    multiDeckSignal.Dispatch (value);
                    SendAnalyticsSignal.Dispatch(new EventHit("Multiplayer", "Multiplayer simulation start,200 coins deducted from player", "Multiplayer"));
                }
            }
            else
            {
                if (Player.Consumables["Gem"] < Configuration.GemNeededForMultiplayer)
                {
                    MatchMakingView.AdPanel.SetActive(true);
                }
                else
                {
                    DestroyPrevDeckCards.Dispatch();
                    ShowDeck();
                    byte value = multiDeck.SetActiveDeckIndex(0);
                    multiDeckSignal.Dispatch (value);
                    SendAnalyticsSignal.Dispatch(new EventHit("Multiplayer", "Multiplayer simulation start,1000 gems deducted from player", "Multiplayer"));
                }
            }
        }

        /// <summary>
        /// Removes each of the six listeners added in OnRegister, including those on
        /// RewardEarnSuccessSignal and VisitMatchMakingSignal, so rewards or visits raised after
        /// removal do not call into this mediator.
        /// </summary>
        public override void OnRemove()
        {
            this.MatchMakingView.ChallengePlayerClickedSignal.RemoveListener(OnChallengeClick);
            MatchMakingView.BackClickedSignal.RemoveListener(OnBackClick);
            MatchMakingView.AdClickedSignal.RemoveListener(OnAdClick);
            MatchMakingView.AdCancelClickedSignal.RemoveListener(OnAdCancelClick);
            RewardEarnSuccessSignal.RemoveListener(OnRewardSuccess);
            visitMatchMakingSignal.RemoveListener (VisitMatchMaking);
        }

		/// <summary>
		/// Reverses OnBackClick, which only deactivated the view's GameObject, by making that same
		/// object active again.
		/// </summary>
		private void VisitMatchMaking()
		{
			MatchMakingView.gameObject.SetActive (true);
		}
    }
}
