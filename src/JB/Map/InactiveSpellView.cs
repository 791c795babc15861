/*
 * Spell entry whose in-deck state lives in XOText: Set starts it at "X", SetXOText flips it
 * between "X" and "In Deck" and returns the new state, and InDeck reads it.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Map
{
	public class InactiveSpellView : View
	{
		public Image SpellImage;
		public Text Name;
		public Text Cost;
		public Text SpellInfo;
		public Button XOButton;
		public string XOText { get; set; }
		internal Spell Spell { get; private set; }
		internal Signal<ActiveSpellView> ClickedSignal { get; private set; }
		public bool InDeck
		{
			get
			{
				return XOText == "In Deck";
			}
		}

		internal void Initialize(Spell spell)
		{
			ClickedSignal = new Signal<ActiveSpellView>();
			Set(spell);
		}

		public void OnXOClick()
		{
		}

		internal bool SetXOText()
		{
			// Any value other than "X", including null, becomes "X".
			XOText = XOText == "X" ? "In Deck" : "X";
			return (XOText == "In Deck");
		}

		private void Set(Spell spell)
		{
			Spell = spell;
			// The sprite is loaded from Resources by spell name under SpellSprites.
			SpellImage.sprite = Resources.Load<Sprite>("SpellSprites/" + spell.Name);
			Name.text = spell.Name;
			SpellInfo.text = spell.Description;
			XOText = "X";
		}
	}
}
