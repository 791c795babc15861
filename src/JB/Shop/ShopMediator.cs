/*
 * Runs the shop screen. It switches between the coin, card, potion and spell lists, which it shows
 * one at a time by first hiding all four. It also routes back-navigation and the Android escape
 * key to the main menu, steps the shop tutorial stored in TutorialData, and answers
 * VisitShopSignal by opening the shop on the cards list. ShopConfiguration.ShopTypeButton picks
 * which list opens first.
 */
using WelraVia.JB.ShowHintPopup;
using strange.extensions.mediation.impl;
using UnityEngine;
using Welravia.Analytics;
using Welravia.Analytics.Models;
using WelraVia.JB.Collection;

namespace WelraVia.JB.Shop {
    public class ShopMediator : Mediator {
        [Inject]
        public ShopView ShopView { get; set; }
        
        [Inject]
        public SceneConfiguration SceneConfiguration { get; set; }

        [Inject]
        public ShopConfiguration ShopConfiguration { get; set; }

        [Inject]
        public SendAnalyticsSignal SendAnalyticsSignal { get; set; }

        [Inject]
        public TutorialData TutorialData { get; set; }

		[Inject]
		public IActiveSpellCollection ActiveSpellCollection { get; set; }

		[Inject]
		public ISpellCollection SpellCollection { get; set; }

		[Inject]
		public ShopTutorialStep0CompletedSignal ShopTutorialStep0CompletedSignal { get; set;}

		[Inject]
		public IPlayer Player { get; set; }

		[Inject]
		public ICharacterCollection CharacterCollection { get; set; }

		[Inject]
		public ShopIntializeSignal initShopSignal { get; set;}
		[Inject]
		public VisitShopSignal visitShopSignal { get; set;}

		/// <summary>
		/// Set once OnRegister has shown the first list; it keeps OnEnable from acting before
		/// registration and is cleared again in OnRemove.
		/// </summary>
		private bool alreadyInitialized=false;

		/// <summary>
		/// ShopView.Initialize creates ClickSignal, so it has to come before AddListener.
		/// CheckForTutorial runs after the step-1 listener is attached.
		/// </summary>
		public override void OnRegister() {
			ShopView.Initialize ();
			ShopView.ClickSignal.AddListener (OnClick);
			ShowShopWithSelectedCategory (ShopConfiguration.ShopTypeButton);
			SendAnalyticsSignal.Dispatch (new AppViewHit ("Shop"));
			ShopTutorialStep0CompletedSignal.AddListener (TutorialStep1);
			CheckForTutorial ();
			alreadyInitialized = true;
			initShopSignal.Dispatch ();
			visitShopSignal.AddListener (VisitShop);
		}

		public override void OnRemove() {
			ShopView.ClickSignal.RemoveListener (OnClick);
			ShopTutorialStep0CompletedSignal.RemoveListener (TutorialStep1);
			visitShopSignal.RemoveListener (VisitShop);
			alreadyInitialized = false;
		}

		/// <summary>
		/// Re-selects the configured list each time the shop GameObject becomes active again after
		/// registration.
		/// </summary>
		public void OnEnable ()
		{
			if (alreadyInitialized) {
				ShowShopWithSelectedCategory (ShopConfiguration.ShopTypeButton);
			}
		} 

		/// <summary>
		/// Runs only on Android or in the Windows editor. An escape press closes every dialog in
		/// DialogPopups that is active in the hierarchy. Only when none were open does it leave the
		/// shop through Back.
		/// </summary>
		public void Update() {
			if((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.WindowsEditor))
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					bool allInactive = true;
					foreach(GameObject dialog in ShopView.DialogPopups)
					{
						if(dialog.activeInHierarchy)
						{
							dialog.SetActive(false);
							allInactive = false;
						}
					}
					
					if(allInactive)
					{
						Back();
					}
				}			
			}
		}
		
		/// <summary>
		/// Does nothing once the shop tutorial is completed. Otherwise it runs the handler for the
		/// stored step; step 2 has an empty handler, and any other step value does nothing.
		/// </summary>
		private void CheckForTutorial() {
			if (TutorialData.MainMenu_Shop.IsCompleted) {
				return;
			}
			
			switch (TutorialData.MainMenu_Shop.ShopTutorialStep) {
			case 0:
				TutorialStep0();
				break;
			case 1:
				TutorialStep1();
				break;
			case 2:
				TutorialStep2();
				break;
			}
		}

		private void TutorialStep2() {
		}

		/// <summary>
		/// Gives the player the tutorial spells, loads the MainMenu scene and counts one step off.
		/// When the remaining count reaches zero or below, the tutorial is marked complete; for
		/// example, a count of 1 becomes 0 and completes it.
		/// </summary>
		private void TutorialStep1() {
			SetTutorialConfiguration ();
			Application.LoadLevel ("MainMenu");
			if (0 >= --TutorialData.MainMenu_Shop.NumberOfStepsRemaining) {
				TutorialData.MainMenu_Shop.IsCompleted = true;
			}
		}

		private void SetTutorialConfiguration()
		{
			// Any exception from the lookups or adds is caught and discarded, so TutorialStep1
			// still goes on to load the main menu.
			try{
				if(ActiveSpellCollection!=null && SpellCollection!=null)
				{
					ActiveSpellCollection.Add ("SuperStrong", SpellCollection.GetSpell("SuperStrong"));
				}
				ActiveSpellCollection.Add ("LastBlow", SpellCollection.GetSpell("LastBlow"));
			}catch(System.Exception) {

			}
		}

		/// <summary>
		/// Sends the tutorial analytics event, advances ShopTutorialStep by one and decrements the
		/// remaining count with the same completion rule as step 1.
		/// </summary>
		private void TutorialStep0() {
			SendAnalyticsSignal.Dispatch (new EventHit ("Activity", "Finished tutorial MainMenu_Shop", "NonBot", 1));
			TutorialData.MainMenu_Shop.ShopTutorialStep++;
			if (0 >= --TutorialData.MainMenu_Shop.NumberOfStepsRemaining) {
				TutorialData.MainMenu_Shop.IsCompleted = true;
			}
		}

		/// <summary>
		/// Coins shows the coin list and then resets the configured category to Cards, so the next
		/// enable opens on cards. Cards shows the card list. Any other value shows nothing.
		/// </summary>
		private void ShowShopWithSelectedCategory(ShopType shopTypeButton) {
			if (ShopType.Coins == shopTypeButton) {
				DisplayCoinPacks();
				ShopConfiguration.ShopTypeButton = ShopType.Cards;
				return;
			}
			if(ShopType.Cards == shopTypeButton){
				DisplayCardPacks();
			}
		}

		/// <summary>
		/// Every click plays the button sound before it is dispatched. NotEnoughCoins only closes
		/// Popup, while NotEnoughCoinsBuy also switches to the coin list.
		/// </summary>
		private void OnClick(ShopType type) {
			Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
			switch (type) {
				case ShopType.Coins:
					DisplayCoinPacks();
					break;
				case ShopType.Cards:
					DisplayCardPacks();
					break;
				case ShopType.Back:
					Back();
					break;
				case ShopType.Potions:
					DisplayPotions();
					break;
				case ShopType.NotEnoughCoins:
					DeactivatePopup();
					break;
				case ShopType.NotEnoughCoinsBuy:
					DisablePopupAndDisplayCoinPacks();
					break;
				case ShopType.Spells:
					DisplaySpells();
					break;
			}
		}

		private void DisplayCoinPacks() {
			DisableAllPacks ();
			SendAnalyticsSignal.Dispatch (new AppViewHit ("CoinsInShop"));
			ShopView.CoinsScrollView.SetActive (true);
		}

		private void DisplayCardPacks() {
			DisableAllPacks ();
			SendAnalyticsSignal.Dispatch (new AppViewHit ("CardsInShop"));
			ShopView.CardsScrollView.SetActive (true);
		}

		private void DisplayPotions() {
			DisableAllPacks ();
			SendAnalyticsSignal.Dispatch (new AppViewHit ("PotionsInShop"));
			ShopView.PotionsScrollView.SetActive (true);
		}
		
		private void DisplaySpells() {
			DisableAllPacks ();
			SendAnalyticsSignal.Dispatch (new AppViewHit ("SpellsInShop"));
            ShopView.SpellsScrollView.SetActive (true);
		}

		/// <summary>
		/// Switches to the coin list before hiding the shop, so the coin list is the active one the
		/// next time the shop is shown, and then shows the main menu object.
		/// </summary>
		private void Back() {
			DisplayCoinPacks ();
			this.ShopView.gameObject.SetActive (false);
		  ShopView.MainMenuView.SetActive (true);
		}

		private void DisableAllPacks() {
			ShopView.PotionsScrollView.SetActive (false);
			ShopView.CardsScrollView.SetActive (false);
			ShopView.CoinsScrollView.SetActive (false);
            ShopView.SpellsScrollView.SetActive(false);
		}
		
		private void DisablePopupAndDisplayCoinPacks() {
			DisplayCoinPacks ();
			ShopView.Popup.SetActive (false);
		}

		private void DeactivatePopup() {
			ShopView.Popup.SetActive (false);
		}

		/// <summary>
		/// Skips everything when ShopView is null. Otherwise it hides all lists, activates the shop
		/// and shows the card list, without sending an analytics hit.
		/// </summary>
		private void VisitShop()
		{
			if(ShopView!=null)
			{
				DisableAllPacks ();
				this.ShopView.gameObject.SetActive (true);
				ShopView.CardsScrollView.SetActive (true);
			}
		}
    }
}
