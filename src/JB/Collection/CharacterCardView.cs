/*
 * A clickable card that holds one Character and reports clicks by dispatching itself on its
 * ClickedSignal; Initialize must run before any click, because the signal is created there.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using WelraVia.JB;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Collection
{
	public class CharacterCardView : View
	{
		internal Character Character{ get; set;}
		internal Signal<CharacterCardView> ClickedSignal { get; set; }

		public Image CharacterImage;
		public Text CharacterName;
		public Text CharacterDescription;
		public Text CharacterAttack;
		public Text CharacterHealth;
		public GameObject CharacterInfoPopup;

		internal void Initialize(Character character)
		{
			Character = character;
			// A fresh signal is made on each call, so re-initializing drops any listeners added
			// before.
			ClickedSignal = new Signal<CharacterCardView>();
		}

		public void OnCharacterCardClick()
		{
			ClickedSignal.Dispatch (this);
		}
	}
}
