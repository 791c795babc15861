/*
 * Wires the shop's spell cards to the purchase popup. When SetSpellCollectionSignal delivers the
 * full spell catalogue, the view builds cards for spells not yet owned, and this mediator
 * subscribes to each card's click. A click sends the card through SetSpellForPurchaseSignal, so
 * the popup is filled before this mediator activates it.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using WelraVia.JB.Collection;
using UnityEngine;

namespace WelraVia.JB.Shop {
	public class SpellCollectionMediator : Mediator {
		[Inject]
		public SpellCollectionView SpellCollectionView { get; set; }
		
		[Inject]
		public IPlayer Player { get; set; }

		[Inject]
		public IActiveSpellCollection ActiveSpellCollection { get; set; }

		[Inject]
		public SetSpellCollectionSignal SetSpellCollectionSignal { get; set; }

		[Inject]
		public SetSpellForPurchaseSignal SetSpellForPurchaseSignal { get; set; }

		public override void OnRegister() {
			SpellCollectionView.Initialize ();
			SetSpellCollectionSignal.AddListener (SetSpellCollection);
		}
		
		/// <summary>
		/// Unsubscribes from every card that SetSpellCollection subscribed to; if
		/// SetSpellCollection never ran, CardViews is still the empty dictionary from Initialize.
		/// </summary>
		public override void OnRemove() {
			SetSpellCollectionSignal.RemoveListener (SetSpellCollection);

			foreach (KeyValuePair<string, SpellView> entry in SpellCollectionView.CardViews) {
				entry.Value.ClickedSignal.RemoveListener(OnPurchaseClick);
			}
		}

		private void SetSpellCollection(ISpellCollection spellCollection) {
			SpellCollectionView.SetCollection (spellCollection,ActiveSpellCollection);
			foreach (KeyValuePair<string, SpellView> entry in SpellCollectionView.CardViews) {
				entry.Value.ClickedSignal.AddListener(OnPurchaseClick);
			}
		}
		
		/// <summary>
		/// The dispatch comes first so the popup already shows this card's spell when it is
		/// activated, and then the click sound is played.
		/// </summary>
		private void OnPurchaseClick(SpellView spellView) {
			this.SetSpellForPurchaseSignal.Dispatch (spellView);
			SpellCollectionView.PurchaseSpellsConfirmationPopup.SetActive (true);
			UnityEngine.Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
		}


		private void NotEnoughCoinsPopup() {
			Debug.Log("Not enough coins");
		}

	}
}
