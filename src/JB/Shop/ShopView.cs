/*
 * Holds the shop's scroll lists, the main menu object and popups, and the dialogs that escape
 * closes. Each button handler turns a click into a ShopType value on ClickSignal, which
 * ShopMediator switches on. The not-enough-coins handlers both send values that lead the mediator
 * to close Popup.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Shop{
	public class ShopView : View {
		public GameObject CardsScrollView;
		public GameObject CoinsScrollView;
		public GameObject PotionsScrollView;
		public GameObject SpellsScrollView;
		public GameObject MainMenuView;
		public GameObject[] DialogPopups;
		public GameObject[] AllInteractibleGameObjects;
		
		public GameObject[] TutorialStep0;

		public GameObject Popup;
		
		internal Signal<ShopType> ClickSignal { get; private set;}
		
		/// <summary>
		/// Must run before the mediator subscribes; the mediator calls it first in OnRegister.
		/// </summary>
		internal void Initialize() {
			ClickSignal = new Signal<ShopType> ();
		}
		
		public void OnCardsClick() {
			ClickSignal.Dispatch (ShopType.Cards);
		}
		
		public void OnCoinsClick() {
			ClickSignal.Dispatch (ShopType.Coins);
		}
		
		public void OnBackClick() {
			ClickSignal.Dispatch (ShopType.Back);
		}

		public void OnPotionsClick() {
			ClickSignal.Dispatch (ShopType.Potions);
		}

		public void OnSpellsClick() {
			ClickSignal.Dispatch (ShopType.Spells);
		}

		public void OnPopupClick() {
			ClickSignal.Dispatch (ShopType.NotEnoughCoins);
		}

		public void OnNotEnoughCoinsBuyClick() {
			ClickSignal.Dispatch (ShopType.NotEnoughCoinsBuy);
		}
	}
}
