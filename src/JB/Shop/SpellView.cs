/*
 * Shows one spell as a shop card. Its purchase button sends the card itself through ClickedSignal,
 * and listeners read Spell from the card they receive. The mediator can hide the card once the
 * spell is bought.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using WelraVia.JB.Collection;

namespace WelraVia.JB.Shop
{
	public class SpellView : View
	{
		public Text Name;
		public Text Cost;
		public Text Description;
		public Image SpellImage;
		public Button Purchase;

		internal Spell Spell { get; set;}
		internal Signal<SpellView> ClickedSignal { get; set; }
		
		/// <summary>
		/// Creates a new ClickedSignal before filling the fields, so calling it again drops earlier
		/// listeners.
		/// </summary>
		internal void Initialize (Spell spell)
		{
			ClickedSignal = new Signal<SpellView> ();
			Set (spell);
		}

		public void OnPurchaseClick() {
			ClickedSignal.Dispatch(this);
		}

		/// <summary>
		/// The description line shows the spell's CardType. The sprite path is "SpellSprites/" plus
		/// the name with its spaces removed.
		/// </summary>
		private void Set(Spell spell) {
			this.Spell = spell;
			this.Name.text = spell.Name;
			Description.text = spell.CardType;
			SpellImage.sprite = Resources.Load<Sprite> ("SpellSprites/" + spell.Name.Replace(" ", string.Empty));
			Cost.text = spell.BaseCost.ToString ();
		}

		internal void DeactivateThisCard() {
			this.gameObject.SetActive (false);
		}
	}
}
