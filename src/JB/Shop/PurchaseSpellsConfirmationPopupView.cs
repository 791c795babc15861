/*
 * Holds the spell purchase popup's UI fields and the spell being shown. The mediator's SetSpell
 * fills Spell and SpellView. The purchase button sends that stored Spell through
 * PurchaseClickedSignal, and the close button fires CloseClickedSignal.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using WelraVia.JB.Collection;

namespace WelraVia.JB.Shop{
	public class PurchaseSpellsConfirmationPopupView : View {
		public Image SpellImage;
		public Text SpellCost;
		public Text SpellCount;
		public Text Description;
		public Text Name;
		public Button Unlock;
		internal SpellView SpellView;
		internal Signal<Spell> PurchaseClickedSignal;
		internal Signal CloseClickedSignal;
		public GameObject NotEnoughCoinsPopup;

		public Spell Spell;
		
		/// <summary>
		/// Creates both signals; the mediator calls this before it subscribes.
		/// </summary>
		internal void Initialize() {
			PurchaseClickedSignal = new Signal<Spell> ();
			CloseClickedSignal = new Signal ();
		}
		
		public void OnPurchaseClick() {
			PurchaseClickedSignal.Dispatch (Spell);
		}
		
		public void OnCloseClick() {
			CloseClickedSignal.Dispatch ();
		}
	}
}
