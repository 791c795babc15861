/*
 * Drives the spell purchase confirmation popup. SetSpellForPurchaseSignal arrives when a shop card
 * is clicked, and SetSpell copies that card's spell into the view. When the player confirms,
 * PurchaseItem spends coins, adds the spell to the active collection, reports the purchase, and
 * refreshes the deck and HUD. Close only hides the popup and plays a sound.
 */
using System;
using strange.extensions.mediation.impl;
using WelraVia.JB.Collection;
using Welravia.Analytics;
using Welravia.Analytics.Models;
using Welravia.Modules.DataSync.Model;
using Welravia.Modules.DataSync;
using WelraVia.JB.Main;
using UnityEngine;

namespace WelraVia.JB.Shop
{
	public class PurchaseSpellsConfirmationPopupMediator : Mediator {
		#region Properties
		[Inject]
		public PurchaseSpellsConfirmationPopupView PurchaseSpellsConfirmationPopupView { get; set; }
		
		[Inject]
		public SetSpellForPurchaseSignal SetSpellForPurchaseSignal { get; set; }
		
		[Inject]
		public IPlayer Player { get; set; }

		[Inject]
		public IActiveSpellCollection ActiveSpellCollection { get; set; }

		[Inject]
		public SendAnalyticsSignal  SendAnalyticsSignal { get; set; }

		[Inject]
		public SendShopPurchaseDetailsSignal SendShopPurchaseDetailsSignal { get; set; }

		[Inject]
		public UpdateHUDSignal UpdateHUDSignal { get; set; }

		[Inject]
		public UpdateSpellDeckSignal UpdateSpellDeckSignal { get; set; }

		#endregion Properties
		
		#region Overrides
		
		/// <summary>
		/// The view's signals exist only after Initialize, so it has to run before the two
		/// AddListener calls.
		/// </summary>
		public override void OnRegister() {
			PurchaseSpellsConfirmationPopupView.Initialize ();
			PurchaseSpellsConfirmationPopupView.CloseClickedSignal.AddListener (Close);
			PurchaseSpellsConfirmationPopupView.PurchaseClickedSignal.AddListener (PurchaseItem);
			SetSpellForPurchaseSignal.AddListener (SetSpell);
		}
		
		public override void OnRemove() {
			SetSpellForPurchaseSignal.RemoveListener (SetSpell);
			PurchaseSpellsConfirmationPopupView.CloseClickedSignal.RemoveListener (Close);
			PurchaseSpellsConfirmationPopupView.PurchaseClickedSignal.RemoveListener (PurchaseItem);
		}
		
		#endregion Overrides
		/// <summary>
		/// Receives the spell that the view's PurchaseClickedSignal carries, which is the spell
		/// SetSpell last stored. A purchase goes through when the "Coin" balance is at least
		/// BaseCost, so a balance of 50 pays for a cost of exactly 50. The card is hidden and the
		/// coins are taken before the spell is added, and the deck update comes last. The HUD
		/// refresh runs on both branches.
		/// </summary>
		private void PurchaseItem(Spell spell) {

			if (Player.Consumables ["Coin"] >= spell.BaseCost) {
				PurchaseSpellsConfirmationPopupView.SpellView.DeactivateThisCard();
				Player.ConsumeCoins (spell.BaseCost); 
				// Keyed by Name, as the catalogue and the decks look spells up.
				ActiveSpellCollection.Add(spell.Name, spell);
				SendShopPurchaseDetailsSignal.Dispatch (new ShopPurchaseDetails ("Spell", spell.Name.ToString (), spell.BaseCost));
				PurchaseSpellsConfirmationPopupView.gameObject.SetActive(false);
				UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/AchievementClaim"));
				this.UpdateSpellDeckSignal.Dispatch(spell);
			} else {
				NotEnoughCoinsPopup();
			}
			this.UpdateHUDSignal.Dispatch ();
		}
		
		/// <summary>
		/// Fills the popup from the clicked card and keeps both the spell and its card view, so
		/// PurchaseItem can later hide that card. The sprite is loaded from "SpellSprites/" plus
		/// the name with its spaces removed, so "Last Blow" loads "SpellSprites/LastBlow".
		/// </summary>
		private void SetSpell(SpellView spellView) {
			var spell = spellView.Spell;
			this.PurchaseSpellsConfirmationPopupView.Spell = spell;
			this.PurchaseSpellsConfirmationPopupView.SpellView = spellView;
			this.PurchaseSpellsConfirmationPopupView.Name.text = spell.Name.ToString ();
			this.PurchaseSpellsConfirmationPopupView.Description.text = spell.ShopDescription.ToString();
			this.PurchaseSpellsConfirmationPopupView.SpellCost.text = spell.BaseCost.ToString ();
			this.PurchaseSpellsConfirmationPopupView.SpellImage.sprite = Resources.Load<Sprite>("SpellSprites/"+spell.Name.Replace(" ", string.Empty));

			// A spell with BaseCost 0 gets its Unlock button disabled, and any other cost enables
			// it.
			if(spell.BaseCost == 0)
				this.PurchaseSpellsConfirmationPopupView.Unlock.enabled = false;
			else
				this.PurchaseSpellsConfirmationPopupView.Unlock.enabled = true;

			this.SendAnalyticsSignal.Dispatch (new AppViewHit ("PurchaseSpellsPopupInShop"));
		}
		
		/// <summary>
		/// Hides the GameObject this mediator sits on, then shows the view's not-enough-coins
		/// popup.
		/// </summary>
		private void NotEnoughCoinsPopup() {
			this.gameObject.SetActive (false);
			PurchaseSpellsConfirmationPopupView.NotEnoughCoinsPopup.SetActive (true);
		}
		
		private void Close() {

			this.PurchaseSpellsConfirmationPopupView.gameObject.SetActive (false);
			UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/CloseClick"));

		}
		
	}
}
