/*
 * A clickable spell card: Initialize stores its Spell and creates a new ClickedSignal, and each
 * click dispatches the card itself, so Initialize must run before any click.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using WelraVia.JB;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Collection
{
	public class SpellCardView : View {
		internal strange.extensions.signal.impl.Signal<SpellCardView> ClickedSignal { get; set; }
		internal Spell Spell;

		public Text SpellCardName;
		public Image SpellCardImage;
		public Text SpellDescription;
		public GameObject SpellInfoPopup;

		internal void Initialize(Spell spell)
		{
			Spell = spell;
			ClickedSignal = new Signal<SpellCardView>();
		}

		public void OnSpellCardClick()
		{
			ClickedSignal.Dispatch (this);
		}

	}
}
