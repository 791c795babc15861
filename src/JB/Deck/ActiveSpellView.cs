/*
 * Shows one spell card and reports its clicks through two signals. Membership is tracked in the
 * XOText string, exactly as on character cards. Initialize must run before the mediator
 * subscribes, because it creates the signals.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Deck
{
	public class ActiveSpellView : View
	{
		public Image SpellImage;
		public Text Name;
		public Text AttackValue;
		public Button XOButton;
		public Button UpgradeButton;

		internal Spell Spell { get; private set; }
		internal Signal<Spell> UpgradeClickedSignal { get; set; }
		internal Signal<ActiveSpellView> ClickedSignal { get; private set; }

		public string XOText { get; set; }

		public bool InDeck
		{
			get
			{
				return this.XOText == "In Deck";
			}
		}

		internal void Initialize(Spell spell)
		{
			this.ClickedSignal = new Signal<ActiveSpellView>();
			this.UpgradeClickedSignal = new Signal<Spell>();

			this.Set(spell);
		}

		public void OnXOClick()
		{
			this.ClickedSignal.Dispatch(this);
		}

		/// <summary>
		/// Flips between "X" and "In Deck" and returns true when the spell is now in the deck.
		/// </summary>
		internal bool SetXOText()
		{
			this.XOText = this.XOText == "X" ? "In Deck" : "X";

			return this.XOText == "In Deck";
		}

		public void OnUpgradeClick()
		{
			this.UpgradeClickedSignal.Dispatch(this.Spell);
		}

		private void Set(Spell spell)
		{
			this.Spell = spell;

			// Resources.Load returns null when no sprite has this name, which leaves the image
			// blank.
			this.SpellImage.sprite = Resources.Load<Sprite>("Sprites/" + spell.Name);
			this.Name.text = spell.Name;
			this.XOText = "X";
		}
	}
}
