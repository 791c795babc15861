/*
 * Shows one spell's sprite, name and description, and keeps whether it is in the deck as the
 * XOText string: "X" for out, "In Deck" for in.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Map
{
	public class ActiveSpellView : View
	{
		public Image SpellImage;
		public Text Name;
		public Text Cost;
		public Text SpellInfo;
		public Button XOButton;

		public string XOText { get; set; }
		internal Spell Spell { get; private set; }
		internal Signal<ActiveSpellView> ClickedSignal { get; private set; }

		public bool InDeck { get { return XOText == "In Deck"; } }

		internal void Initialize(Spell spell)
		{
			ClickedSignal = new Signal<ActiveSpellView> ();
			Set(spell);
		}

		/// <summary>
		/// Dispatches through ClickedSignal, which exists only after Initialize.
		/// </summary>
		public void OnXOClick()
		{
			ClickedSignal.Dispatch(this);
        }
		
		/// <summary>
		/// Flips between the two states, and any value other than X becomes X. Returns true when
		/// the view is now in the deck.
		/// </summary>
		internal bool SetXOText()
		{
			XOText = XOText == "X"? "In Deck": "X";
			return XOText == "In Deck";
        }

		private void Set(Spell spell)
		{
			Spell = spell;
			// Resources.Load gives null when no sprite of that name exists.
			SpellImage.sprite = Resources.Load<Sprite>("SpellSprites/"+spell.Name);

			Name.text = spell.Name;
			SpellInfo.text = spell.Description;
			XOText = "X";
		}
	}
}
