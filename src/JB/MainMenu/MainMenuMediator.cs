/*
 * Runs the main menu screen: it connects the injected view's click and popup signals, plus
 * game-wide signals, to handlers that open popups, drive the menu tutorials, offer the daily
 * bonus, handle registration and Facebook connect, and cycle hint popups. OnRegister does the
 * setup in a fixed order: subscribe handlers, make sure two spells are active, show the player's
 * name, evaluate the daily-bonus streak, run the current tutorial step and reset characters.
 * Clicks reach OnClick as a MainMenuType and are routed to one handler each. Responses from
 * registration, Facebook and the daily bonus arrive in static methods, which look up the live
 * mediator with FindObjectOfType and forward to its instance handlers. Update maps the Escape key
 * to closing dialogs or showing the exit popup.
 */
using WelraVia.JB.Shop;
using Welravia.Modules.PushNotifications.Service;
using Welravia.Modules.DailyBonus;
using WelraVia.JB.Collection;
using Welravia.Modules.Login;
using WelraVia.JB.ShowHintPopup;
using WelraVia.JB.MultiDeck;
using WelraVia.JB.HintPopups;
using System;
using Welravia.Analytics;
using Welravia.Analytics.Models;
using Welravia.RewardedMoments.Signals;
using Welravia.RewardedMoments.Service;
using System.Collections;
using System.Collections.Generic;
using Welravia.ThirdPartyServiceResolvers.Facebook;
using UnityEngine.UI;
using UnityEngine;
using strange.extensions.mediation.impl;
namespace WelraVia.JB.MainMenu
{
	public class MainMenuMediator : Mediator
	{
		[Inject] public MainMenuView MainMenuView { set; get; }
		[Inject] public HintPopupSignal hintPopupSignal { get; set; }
		[Inject] public LoadActiveMapSignal LoadActiveMapSignal { set; get; }
		[Inject] public SceneConfiguration SceneConfiguration { set; get; }
		[Inject] public IConfiguration Configuration { set; get; }
		[Inject] public ProjectConfiguration ProjectConfiguration { set; get; }
		[Inject] public SendAnalyticsSignal SendAnalyticsSignal { set; get; }
		[Inject] public TutorialData TutorialData { set; get; }
		[Inject] public DailyBonusResponseSignal dailyBonusResponseSignal { get; set; }
		[Inject] public CheckForHintsSignal CheckForHintsSignal { set; get; }
		[Inject] public IPlayer Player { set; get; }
		[Inject] public RunningHint RunningHint { set; get; }
		[Inject] public QuestsVisitedSignal QuestsVisitedSignal { set; get; }
		[Inject] public RegistrationResponseObtainedSignal RegistrationResponseObtainedSignal { set; get; }
		[Inject] public RegisterWithBaaSSignal RegisterWithBaasSignal { set; get; }
		[Inject] public FacebookConnectResponseObtainedSignal FacebookConnectResponseObtainedSignal { set; get; }

		/// <summary>
		/// Set to true by ProcessOperation while a scene load is pending, and back to false once
		/// its progress reaches the threshold.
		/// </summary>
		public bool InProgress { get; set; }
		[Inject] public GCMRegistrationService GCMRegistrationService { get; set; }
		[Inject] public RewardService RewardService { get; set; }
		[Inject] public EarnThroughOfferWallSignal EarnThroughOfferWallSignal { get; set; }
		[Inject] public OfferWallRewardEarnSuccessSignal OfferWallRewardEarnSuccessSignal { get; set; }
		[Inject] public UpdatePlayerConsumablesSignal UpdatePlayerConsumablesSignal { get; set; }
		[Inject] public UpdateHUDSignal UpdateHUDSignal { get; set; }
		[Inject] public GetDailyBonusSignal getDailyBonusSignal { get; set; }
		[Inject] public ShowDailyBonusSignal ShowDailyBonusSignal { get; set; }
		[Inject] public ShowTournamentPopupSignal ShowTournamentPopupSignal { get; set; }
		[Inject] public IActiveCharacterCollection ActiveCharacterCollection { set; get; }
		[Inject] public AddToPlayerConsumablesSignal AddToPlayerConsumablesSignal { set; get; }
		[Inject] public ShowAchievementsPopupSignal ShowAchievementsPopupSignal { set; get; }
		[Inject] public ShowShopPopupSignal ShowShopPopupSignal { set; get; }
		[Inject] public InitializeDecksSignal initializeDecksSignal { get; set; }
		[Inject] public WonDailyBonusPopupSignal wonDailyBonusPopupSignal { get; set; }
		[Inject] public IActiveSpellCollection ActiveSpellCollection { get; set; }	
		[Inject] public ISpellCollection SpellCollection { get; set; }
		[Inject] public VisitAchievementsSignal VisitAchievementsSignal { get; set; }
		
		/// <summary>
		/// Called once when the view is registered. Listeners go in before the streak check further
		/// down, because that check can dispatch signals or open popups straight away.
		/// </summary>
		public override void OnRegister()
		{
			MainMenuView.Initialize();
			initializeDecksSignal.Dispatch();
			wonDailyBonusPopupSignal.AddListener(OnSpinnerBonusWon);
			MainMenuView.ClickSignal.AddListener(OnClick);
			MainMenuView.NotificationPopupOKClicked.AddListener(NotificationPopupOK);
			Player.ConsumedPlayerCoinsSignal.AddListener(UpdateHUDReduceCoins);
			Player.AddedToPlayerCoinsSignal.AddListener(UpdateHUDAddCoins);
			MainMenuView.NotificationCloseClicked.AddListener(CloseNotification);
			RegistrationResponseObtainedSignal.AddListener(OnRegistrationResponse);
			// AddOnce detaches the handler after its first dispatch, so a second Facebook response
			// in the same menu session is not handled here; the daily-bonus subscription below
			// works the same way.
			FacebookConnectResponseObtainedSignal.AddOnce(OnFacebookSuccessfullyConnect);
			OfferWallRewardEarnSuccessSignal.AddListener(OnOfferWallRewardEarnSuccessSignal);
			ShowShopPopupSignal.AddListener(Shop);
			VisitAchievementsSignal.AddListener(Achievement);
			ShowDailyBonusSignal.AddOnce(OnDailyBonusResponse);

			// The ContainsKey checks keep a returning player's existing entries and stop the same
			// key from being added twice.
			if (!ActiveSpellCollection.ContainsKey("SuperStrong"))
            {
			    ActiveSpellCollection.Add("SuperStrong",SpellCollection.GetSpell("SuperStrong"));
            }

            if (!ActiveSpellCollection.ContainsKey("LastBlow"))
            {
                ActiveSpellCollection.Add("LastBlow", SpellCollection.GetSpell("LastBlow"));
            }

            
			// setConsecutiveDays reads the stored claim date and either requests the bonus through
			// getDailyBonusSignal or, when no bonus is due, moves the hint popup cycle on.
			SetDisplayNameAndDailyBonus();
			setConsecutiveDays();
			SceneConfiguration.LastSceneName = "MainMenu";
			CheckForTutorial();
			ResetPlayerCharacters();
			initializeDecksSignal.Dispatch();
            // Only on a first-time launch after the map and gameplay tutorial has been completed.
            if (ProjectConfiguration.IsFirstTime == true && TutorialData.MainMenu_Map_GamePlay.IsCompleted == true)
			{
				ShowQuests();
			}

			// This is IsDailyBonusEligible; OnDailyBonusClaim clears it, so a bonus that has been
			// claimed is not offered again the next time the menu opens.
			if (Player.IsDailyBonusEligible)
            {
                 SetDailyBonusPopup();
            }
		}
		/// <summary>
		/// Shows at most one hint per call. It stops at the first hint flagged false, and once
		/// every flag is true it resets them all to false so the cycle starts over.
		/// </summary>
		public void CheckForHintPopup()
		{
			// Stays 0 only when no hint flag is false, which includes an empty Hints dictionary;
			// that is the condition for the reset below.
			int notAllPopupAreShown = 0;
			foreach (KeyValuePair<string,bool> p in RunningHint.Hints)
            {
				if(p.Value == false)
                {
					notAllPopupAreShown = 1;
					// The listeners of CheckForHintsSignal are expected to fill RunningHint's
					// HintToShow and popup fields, which are read straight after the dispatch.
					CheckForHintsSignal.Dispatch();
					if(RunningHint.HintToShow != HintType.NONE)
                    {
						ShowHintResponse showHintResponse = new ShowHintResponse(RunningHint.Title, RunningHint.NotificationInfo, RunningHint.NextHintToShow,
							RunningHint.IsRedirect, RunningHint.SceneToLoad, RunningHint.ButtonText, RunningHint.CancelView);

						hintPopupSignal.Dispatch(showHintResponse);
						// The shown hint is flagged under its enum name, so the keys in Hints must
						// match HintType names. The break right after ends the loop, so the
						// dictionary is not enumerated again once it has been changed.
						RunningHint.Hints[RunningHint.HintToShow.ToString()] = true;
						break;
					}
                    else
                    {
						break;
                    }
				}
            }
			// Example: with Hints {A: true, B: true} nothing is shown and both flags go back to
			// false, so the next call starts again from the first hint.
			if(notAllPopupAreShown == 0)
            {
				// The keys are copied into a list first, so the values can be set without
				// enumerating the live dictionary while it changes.
				foreach (string key in new List<string>(RunningHint.Hints.Keys))
				{
					RunningHint.Hints[key] = false;
				}
			}			
		}
		/// <summary>
		/// Called when a wheel spin wins an item. It swaps the daily-bonus popup for the spinner
		/// result and refreshes the HUD; if the popup reference is already null, it does nothing.
		/// </summary>
		private void OnSpinnerBonusWon(string data, ItemType itemType)
		{
			if(MainMenuView.DailyBonusPopup==null)
            {
				return;
            }
			MainMenuView.DailyBonusPopup.SetActive(false);
			MainMenuView.SpinnerBonusWonPopup.SetView(data, itemType);
			UpdateHUDSignal.Dispatch();
		}

        /// <summary>
        /// Shows the player's current "Coin" total from Consumables and ignores the count argument;
        /// it returns early if the coin label is null.
        /// </summary>
        private void UpdateHUDReduceCoins(int count){
			int coins = Player.Consumables["Coin"];
			if(MainMenuView.CoinText == null)
            {
				return;
            }

			MainMenuView.CoinText.text = coins.ToString();
        }
		/// <summary>
		/// Coin gains refresh the HUD through UpdateHUDSignal rather than by writing the label
		/// directly.
		/// </summary>
		private void UpdateHUDAddCoins(int count)
		{
			UpdateHUDSignal.Dispatch();
		}
		/// <summary>
		/// Calls ResetCurrentValues on every character in the active collection, so each menu visit
		/// starts from their base values.
		/// </summary>
		private void ResetPlayerCharacters()
		{
			foreach (KeyValuePair<string, Character> kvp in ActiveCharacterCollection)
			{
				kvp.Value.ResetCurrentValues();
			}
		}
		private void OnDailyBonusResponseOriginal(DailyRewardsState bonusData)
		{
			Debug.Log("I am here dude");
			// The sprite path is the potion-pack folder plus the bonus type name, for example
			// "JB/PotionPackSprites/Coin".
			MainMenuView.DailyBonusImage.sprite = Resources.Load<Sprite>("JB/PotionPackSprites/" + Player.DailyBonusType);

			MainMenuView.DailyBonusPopup.SetActive(true);
		}

		/// <summary>
		/// Static so it can be registered as a signal handler; it forwards to whichever
		/// MainMenuMediator is in the scene and only logs any exception thrown along the way.
		/// </summary>
		static void OnDailyBonusResponse(DailyBonusResponse dailyBonusResponse)
        {
			try
            {
				MainMenuMediator mainMediator = UnityEngine.Object.FindObjectOfType<MainMenuMediator>();
				if (mainMediator != null)
				{
					mainMediator.HandleDailyBonusResponse(dailyBonusResponse);
				}
			}
            catch(Exception e)
            {
				Debug.Log("caught exception: " + e.ToString());
            }
		}

        /// <summary>
        /// Opens the popup only when the response says the player is eligible; otherwise the popup
        /// stays hidden.
        /// </summary>
        void HandleDailyBonusResponse(DailyBonusResponse dailyBonusResponse)
        {
            if (dailyBonusResponse.BonusEligible)
            {
				SetDailyBonusPopup();
            }
        }
		/// <summary>
		/// Finds the view in the scene and fills the popup's image and "X n" label from the
		/// player's bonus type and value before showing it.
		/// </summary>
		private void SetDailyBonusPopup()
        {
			var canvasInstance = UnityEngine.Object.FindObjectOfType<MainMenuView>();

			try
			{
				canvasInstance.DailyBonusImage.sprite = Resources.Load<Sprite>("JB/PotionPackSprites/" + Player.DailyBonusType);
				canvasInstance.DailyBonusText.text = "X "+Player.DailyBonusValue.ToString();
				canvasInstance.DailyBonusPopup.SetActive(true);
			}
			catch(Exception e)
            {
				// If filling the popup throws, the player's bonus is overwritten with 10 coins and
				// shown as "X 10", so the popup still opens with a value that can be claimed.
				Debug.Log("caught exception: " + e.StackTrace.ToString());
				Player.DailyBonusType = "Coin";
				Player.DailyBonusValue = 10;
				canvasInstance.DailyBonusImage.sprite = Resources.Load<Sprite>("JB/PotionPackSprites/" + "Coin");
				canvasInstance.DailyBonusText.text = "X " + Player.DailyBonusValue.ToString();
				canvasInstance.DailyBonusPopup.SetActive(true);

			}
		}

		public void OnDailyBonusButtonClick()
		{
			OpenDailyBonusPopup();
			
		}
		/// <summary>
		/// Reopens the popup with whatever was filled in last, without loading the image or text
		/// again.
		/// </summary>
		public void OpenDailyBonusPopup()
        {
var canvasInstance = UnityEngine.Object.FindObjectOfType<MainMenuView>();
			canvasInstance.DailyBonusPopup.SetActive(true);
		}
		/// <summary>
		/// Grants the bonus through AddToPlayerConsumablesSignal with the current type and value,
		/// hides both the popup and its menu button, clears eligibility and refreshes the HUD.
		/// </summary>
		public void OnDailyBonusClaim()
		{
			AddToPlayerConsumablesSignal.Dispatch(Player.DailyBonusType, Player.DailyBonusValue);
			MainMenuView.DailyBonusPopup.SetActive(false);
			MainMenuView.DailyBonusButton.SetActive(false);
			Player.IsDailyBonusEligible = false;
			UpdateHUDSignal.Dispatch();
		}
		/// <summary>
		/// The credits themselves are added as coins by OfferWallRewardEarnSuccessCommand, which runs
		/// after this listener; the HUD follows from AddedToPlayerCoinsSignal.
		/// </summary>
		private void OnOfferWallRewardEarnSuccessSignal(int credits)
		{
			Debug.Log("offerwall reward successful");
			SendAnalyticsSignal.Dispatch(new EventHit("AdUser", "MainMenu Offer wall task completed, rewarded", "AdEvent", 1, null));

		}
		/// <summary>
		/// Unity calls this every frame. Escape is only checked on Android, where the back button
		/// reports as Escape, and in the Windows editor.
		/// </summary>
		public void Update()
		{


			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					// Each active dialog is closed in a single press. The exit popup appears only
					// when none was open, so a second press is needed to reach it.
					bool allInactive = true;
					foreach (GameObject gameObject in MainMenuView.MainMenuDialogsPopup)
					{
						if(gameObject.activeInHierarchy)
						{
							gameObject.SetActive(false);
							allInactive = false;
						}
					}
					if(allInactive)
					{
						MainMenuView.ExitPopup.SetActive(true);
					}	
				}
			}
		}

		/// <summary>
		/// Picks the tutorial to advance. The map and gameplay flow comes first and stamps both
		/// visit times with now while it is unfinished; the shop flow follows, and the method
		/// returns once both are completed.
		/// </summary>
		void CheckForTutorial()
		{
			int tutorialStep = 0;
			int tutorialFlowId = 0;
			if (TutorialData.MainMenu_Map_GamePlay.IsCompleted == false)
			{
				tutorialFlowId = TutorialData.MainMenu_Map_GamePlay.TutorialFlowId;
				tutorialStep = TutorialData.MainMenu_Map_GamePlay.MainMenuTutorialStep;
				Player.LastVisitedTimeOfAchievement = System.DateTime.Now;
				Player.LastVisitedTimeOfQuest = System.DateTime.Now;
			}
			else
			{
				if(TutorialData.MainMenu_Shop.IsCompleted == true)
                {
					return;
				}
				tutorialStep = TutorialData.MainMenu_Shop.MainMenuTutorialStep;
				tutorialFlowId = TutorialData.MainMenu_Shop.TutorialFlowId;
			}
			// The step is matched first and the flow second. Example: step 0 with flow 1 runs
			// TutorialStep10; step or flow values other than 0 and 1 run nothing.
			switch (tutorialStep)
			{
				case 0:
					switch (tutorialFlowId)
					{
						case 0:
							TutorialStep00 ();
							break;
						case 1:
							TutorialStep10 ();
							break;
					}
					break;
				case 1:
					switch (tutorialFlowId)
					{
						case 0:
							TutorialStep01 ();
							break;
						case 1:
							TutorialStep11 ();
							break;
					}
					break;
			}
		}
		private void TutorialStep11()
		{
		}
		/// <summary>
		/// Example: with NumberOfStepsRemaining at 1, the decrement makes it 0 and the shop
		/// tutorial is marked completed, so CheckForTutorial returns early on the next visit.
		/// </summary>
		private void TutorialStep10()
		{
			TutorialData.MainMenu_Shop.NumberOfStepsRemaining--;
			if (TutorialData.MainMenu_Shop.NumberOfStepsRemaining <= 0)
			{
				TutorialData.MainMenu_Shop.IsCompleted = true;
			}
		}
		/// <summary>
		/// Hides the daily-bonus, notification and spinner popups and every interactive button,
		/// then shows this step's tutorial objects before counting the step down.
		/// </summary>
		private void TutorialStep00()
		{
			MainMenuView.DailyBonusPopup.SetActive (false);
			MainMenuView.Notification.SetActive (false);
			MainMenuView.SpinnerPopup.SetActive (false);

			foreach (GameObject gameObject in MainMenuView.AllInteractibleButtons)
			{
				gameObject.SetActive (false);
			}
			foreach (GameObject gameObject in MainMenuView.TutorialStep00)
			{
				gameObject.SetActive (true);
			}

			TutorialData.MainMenu_Map_GamePlay.NumberOfStepsRemaining--;
			if (TutorialData.MainMenu_Map_GamePlay.NumberOfStepsRemaining <= 0) 
			{
				TutorialData.MainMenu_Map_GamePlay.IsCompleted = true;
			}
		}
		private void TutorialStep01()
		{
		}

		void ShowQuests()
		{
		}
		/// <summary>
		/// Detaches the handlers that OnRegister attached to signals outside this mediator, so the
		/// signals do not call back into a removed mediator.
		/// </summary>
		public override void OnRemove()
		{
			wonDailyBonusPopupSignal.RemoveListener(OnSpinnerBonusWon);
			MainMenuView.ClickSignal.RemoveListener (OnClick);
			Player.ConsumedPlayerCoinsSignal.RemoveListener(UpdateHUDReduceCoins);
			Player.AddedToPlayerCoinsSignal.RemoveListener(UpdateHUDAddCoins);
			RegistrationResponseObtainedSignal.RemoveListener(OnRegistrationResponse);
			FacebookConnectResponseObtainedSignal.RemoveListener(OnFacebookSuccessfullyConnect);
			OfferWallRewardEarnSuccessSignal.RemoveListener(OnOfferWallRewardEarnSuccessSignal);
			ShowShopPopupSignal.RemoveListener(Shop);
			VisitAchievementsSignal.RemoveListener(Achievement);
		}
		/// <summary>
		/// Every click plays the button sound by instantiating a prefab from Resources, including
		/// the Facebook and Invite types, which do nothing else here.
		/// </summary>
		private void OnClick(MainMenuType type)
		{
			GameObject.Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
			switch(type)
			{
			case MainMenuType.Play:
				Play();
				break;
			case MainMenuType.Deck:
					Deck();
					break;
			case MainMenuType.Collection:
				Collection();
				break;
			case MainMenuType.Options:
				Options (); 
				break;
			case MainMenuType.Exit:
				Exit ();
				break;
				case MainMenuType.Challenge:
					Challenge();
					break;
				case MainMenuType.Facebook:
					break;
				case MainMenuType.Invite:
					break;
			case MainMenuType.Share:
				Share ();
				break;
				case MainMenuType.LeaderBoard:
					LeaderBoard();
					break;
				case MainMenuType.Shop:
					ShopMain ();
					break;				
				case MainMenuType.Quest:
					Quest ();
					break;				
				case MainMenuType.Story:
					Story ();
					break;				
				case MainMenuType.Achievement:
					Achievement ();
					break;				
				case MainMenuType.RegisterOnMainMenu:
					Registration();
					break;				
				case MainMenuType.RegisterOnPopup:
					RegisterWithBaas();
					break;				
				case MainMenuType.ClosePopup:
					ClosePopup();
					break;				
				case MainMenuType.EarnFreeCoin:
					EarnFreeCoin();
					break;
				case MainMenuType.BonusClaim:
					OnDailyBonusClaim();
					break;
				case MainMenuType.BonusClick:
					OnDailyBonusButtonClick();
					break;
				case MainMenuType.Tournament:
					OnTournamentClick();
					break;
				case MainMenuType.Arena:
					Arena();
					break;
			    case MainMenuType.Login:
                    Login();
                    break;
			}
		}
		/// <summary>
		/// A non-null Player.Name stands for a registered player; it is set after registration or
		/// Facebook connect. Anyone else sees the alert popup instead of the tournament.
		/// </summary>
		private void OnTournamentClick()
        {
			if(Player.Name != null)
			{
				ShowTournamentPopupSignal.Dispatch();
			}
			else
            {
				MainMenuView.TournamentAlertPopup.SetActive(true);
			}
		}
		/// <summary>
		/// The analytics event is sent on every click, but the offer wall is opened only if
		/// RewardService reports one available.
		/// </summary>
		private void EarnFreeCoin()
		{
			SendAnalyticsSignal.Dispatch(new EventHit("AdUser", "Offer wall on MainMenu clicked", "AdEvent", 1, null));
			if (RewardService.IsOfferWallAvailable())
			{
				EarnThroughOfferWallSignal.Dispatch();

			}
		}

		private void Challenge()
		{
			Debug.Log("Challenge clicked");
		}

	    private void Login()
	    {
	        MainMenuView.LoginPopup.SetActive(true);
	    }

	    private void Share()
		{
			
		}
		private void LeaderBoard()
		{
			GPGS.getInstance().OnShowLeaderBoard();
		}
		/// <summary>
		/// Reached through ShowShopPopupSignal and the "Shop" hint redirect. It hides the main menu
		/// and opens the shop on its coin tab, refreshing coin pack costs before the tab is shown.
		/// </summary>
		private void Shop()
		{
			MainMenuView.gameObject.SetActive(false);
			MainMenuView.ShopPopup.gameObject.SetActive(true);
			MainMenuView.ShopPopup.CardsScrollView.gameObject.SetActive(false);
			MainMenuView.ShopPopup.CoinsScrollView.GetComponent<CoinPackCollectionView>().RefreshCosts();
			MainMenuView.ShopPopup.CoinsScrollView.gameObject.SetActive(true);
		}
		private void ShopMain()
        {
			MainMenuView.gameObject.SetActive(false);
			MainMenuView.ShopPopup.gameObject.SetActive(true);
			MainMenuView.ShopPopup.CardsScrollView.gameObject.SetActive(false);
			MainMenuView.ShopPopup.CoinsScrollView.GetComponent<CoinPackCollectionView>().RefreshCosts();
			MainMenuView.ShopPopup.CoinsScrollView.gameObject.SetActive(true);
		}
		private void Quest()
		{
			MainMenuView.QuestPopup.SetActive (true);
			QuestsVisitedSignal.Dispatch ();
		}		
		/// <summary>
		/// Starts loading the map scene in the background and hands the operation to
		/// ProcessOperation, which shows the loading panel while it waits.
		/// </summary>
		private void Story()
		{
			AsyncOperation async = Application.LoadLevelAsync("Map 01");
			StartCoroutine (ProcessOperation (async));		
		}
		private void Play()
		{
			MainMenuView.MatchMakingPopup.SetActive (true);
		}
		private void Arena()
		{
			MainMenuView.ArenaPopup.SetActive(true);
		}
		private void Deck()
		{
			MainMenuView.DeckPopup.SetActive(true);
		}
		private void Collection()
		{
			MainMenuView.CollectionPopup.SetActive(true);
		}
		private void Options()
		{
			MainMenuView.OptionsPopup.SetActive (true);
		}
		private void Achievement()
		{
			MainMenuView.AchivementsPopup.SetActive (true);
		}
		private void Exit()
		{
			MainMenuView.ExitPopup.SetActive (true);
		}
		/// <summary>
		/// Runs as a coroutine and yields one frame per loop. Example: at progress 0.5 it keeps
		/// waiting, and at 0.98 or more it clears InProgress and hides the panel.
		/// </summary>
		IEnumerator ProcessOperation(AsyncOperation asyncOperation)
		{
			InProgress = true;
			MainMenuView.LoadingPanel.SetActive(true);
			while (asyncOperation.progress < 0.98f) 
			{
				yield return null;
			}
			InProgress = false;
			MainMenuView.LoadingPanel.SetActive(false);
		}
		public void CloseNotification()
		{
			MainMenuView.Notification.SetActive(false);
		}
		/// <summary>
		/// Closes the notification and then opens the screen named by the current hint's
		/// SceneToLoad; any other value only closes the notification.
		/// </summary>
		public void NotificationPopupOK()
        {
			MainMenuView.Notification.SetActive(false);
			switch (RunningHint.SceneToLoad)
			{
				case "ActiveQuests":
					QuestsVisitedSignal.Dispatch();
					Quest();
					break;
				case "Achievements":
					Achievement();
					break;
				case "Deck":
					Deck();
					break;
				case "Shop":
					Shop();
					break;
				case "MatchMaking":
					ShowArena();
					break;
			}
		}
		private void ShowArena()
		{
			MainMenuView.MatchMakingPopup.SetActive(true);

		}
		/// <summary>
		/// Clears eight hint trigger flags on RunningHint.
		/// </summary>
		public void RefreshHintPopups()
        {
			RunningHint.PendingNotifications = false;
			RunningHint.AchievementYetToBeClaimed = false;
			RunningHint.AchievementYetToBeVisited = false;
			RunningHint.QuestYetToBeClaimed = false;
			RunningHint.QuestYetToBeVisited = false;
			RunningHint.ArenaYetToBeVisited = false;
			RunningHint.HintFreeItemInShop = false;
			RunningHint.PlayingMoreThanFiveMinutes = false;
        }

        /// <summary>
        /// The three input fields are emptied before the popup opens, so text from an earlier
        /// attempt is not shown again.
        /// </summary>
        public void Registration()
        {
			MainMenuView.NickName.text = string.Empty;
			MainMenuView.Email.text = string.Empty;
			MainMenuView.Password.text = string.Empty;
			MainMenuView.RegistrationPopup.SetActive(true);
        }


		public void ClosePopup()
		{
			MainMenuView.RegistrationPopup.SetActive(false);
		}
		/// <summary>
		/// Reads the email, nickname and password fields into the credentials and dispatches them;
		/// the reply arrives through RegistrationResponseObtainedSignal at OnRegistrationResponse.
		/// </summary>
		public void RegisterWithBaas()
		{

			RegistrationCredentials credentials = new RegistrationCredentials();
			string email = MainMenuView.Email.text;
			string username = MainMenuView.NickName.text;
			string password = MainMenuView.Password.text;
			credentials.UserName = email;
			credentials.DisplayName = username;
			credentials.Password = password;
			RegisterWithBaasSignal.Dispatch(credentials);
		}

		/// <summary>
		/// Static handler that forwards to the mediator found in the scene, and does nothing if
		/// there is none.
		/// </summary>
		public static void OnRegistrationResponse(RegistrationResponseDataObject registrationResponse)
		{
			MainMenuMediator mainMediator = UnityEngine.Object.FindObjectOfType<MainMenuMediator>();
			if (mainMediator != null)
			{
				mainMediator.HandleRegistrationResponse(registrationResponse);
			}
		}
		/// <summary>
		/// On success it stores the display name, which also enables tournaments, shows the name
		/// and hides both registration controls.
		/// </summary>
		void HandleRegistrationResponse(RegistrationResponseDataObject registrationResponse)
        {
			if (registrationResponse.HasErrors == false)
            {
				Debug.Log("Registration Success");
				Player.Name = registrationResponse.DisplayName;
                MainMenuView.PlayerDisplayName.text = registrationResponse.DisplayName;
                MainMenuView.RegistrationPopup.SetActive(false);
                MainMenuView.RegisterOnMainMenu.gameObject.SetActive(false);
			}
            else
            {
				Debug.Log("Registration UnSuccessfull");
				// Only a "USERNAME" error with the value "TAKEN" shows the error panel; any other
				// error is just logged.
				if (registrationResponse.Errors.ContainsKey("USERNAME") && registrationResponse.Errors["USERNAME"] == "TAKEN")
				{
					MainMenuView.RegistrationError.SetActive(true);
				}
            }
        }
			

		/// <summary>
		/// When Player.Name is null, the name label and the register button keep their scene state.
		/// </summary>
		public void SetDisplayNameAndDailyBonus()
		{
			if(Player.Name != null)
			{
				MainMenuView.PlayerDisplayName.text = Player.Name;
				MainMenuView.RegisterOnMainMenu.gameObject.SetActive(false);
			}
			if(Player.IsDailyBonusEligible)
            {
				MainMenuView.DailyBonusButton.gameObject.SetActive(true);
            }
		}
		/// <summary>
		/// Static handler that forwards the Facebook connect response to the mediator found in the
		/// scene.
		/// </summary>
		public static void OnFacebookSuccessfullyConnect(FBConnectResponse fbcResponse)
		{
			MainMenuMediator mainMediator = UnityEngine.Object.FindObjectOfType<MainMenuMediator>();
			mainMediator.OnFBSuccess(fbcResponse);
		}
		/// <summary>
		/// Gives the same result as a successful registration, and also disables the Facebook
		/// button and shows the success panel.
		/// </summary>
		void OnFBSuccess(FBConnectResponse fbcResponse)
        {
			Player.Name = fbcResponse.DisplayName;
			MainMenuView.PlayerDisplayName.text = fbcResponse.DisplayName;
			MainMenuView.RegistrationPopup.SetActive(false);
			MainMenuView.RegisterOnMainMenu.gameObject.SetActive(false);
			MainMenuView.FBButton.interactable = false;
			MainMenuView.FBConnectionSuccess.SetActive(true);
		}

		/// <summary>
		/// Works out from the last claim date whether a daily bonus is due, and keeps the streak
		/// count within a cycle of five days.
		/// </summary>
		public void setConsecutiveDays()
        {
			DateTime lastClaimDate = Player.BonusClaimDate;
			// With no stored claim date, the claim is taken as exactly 24 hours ago, so a first
			// launch falls into the eligible 24 to 48 hour window.
			if (lastClaimDate == DateTime.MinValue)
			{
				lastClaimDate = DateTime.Now.AddHours(-24);
			}

			DateTime currentTime = DateTime.Now;
			// Hours since the last claim. Example: a claim 30 hours ago gives 30, which passes the
			// 24-hour check below, while one 10 hours ago gives 10 and the bonus is not offered;
			// more than 48 hours starts the streak again.
			int timeDifference = (int)(currentTime - lastClaimDate).TotalHours;
			// The lower bound uses exact hours and the upper bound uses whole hours. Example: 48.7
			// hours truncates to 48, so it still counts as a continued streak rather than a reset.
			if ((currentTime - lastClaimDate).TotalHours >= 24 && timeDifference <= 48)
			{
				// ConsecutiveDays is not incremented here. Example: 4 gives 5, which is eligible,
				// while 5 gives 6, which blocks the bonus and resets the count to 0.
				int newConsecutiveDays = Player.ConsecutiveDays+1;
				if(newConsecutiveDays <= 5)
				{
					Player.BonusEligible = true;
				}
				else
                {
					Player.BonusEligible = false;
					Player.ConsecutiveDays = 0;
				}
				
				Debug.LogError("consecutive day " + (Player.ConsecutiveDays + 1));
			}
			else if (timeDifference > 48)
			{
				Player.BonusEligible = true;
				Player.ConsecutiveDays = 0;
				Debug.LogError("greater than one day");
			}
			else
			{
				Player.BonusEligible = false;
			}

			// When a bonus is due, the bonus request is sent and that launch skips the hint cycle;
			// otherwise one hint popup is checked instead.
			if(Player.BonusEligible)
            {
				getDailyBonusSignal.Dispatch();
			}
            else
            {
				CheckForHintPopup();
			}
		}
	}
}
