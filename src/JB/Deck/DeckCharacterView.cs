/*
 * Shows a chosen character as a card in the deck strip. Clicking the card hands the click to the
 * linked character card.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Deck
{
	public class DeckCharacterView : View
	{
		public Text Name; 
		public Image CharacterImage;
		public RectTransform RectTransform;
		public ActiveCharacterView ActiveCharacterView { get; set; }

		// Use this for initialization
		internal void Initialize()
		{
			// Relies on RectTransform and ActiveCharacterView being set beforehand, which
			// SetDeckCard does.
			this.transform.SetParent(this.RectTransform, false);
			this.Name.text = this.ActiveCharacterView.Character.Name;
			this.CharacterImage.sprite = this.ActiveCharacterView.CharacterImage.sprite;
		}

		public void OnXOClick()
		{
			// The linked card's signal reaches OnDeckItemClick, which takes the deselect path.
			// This card is destroyed afterwards whatever that handler did.
			this.ActiveCharacterView.ClickedSignal.Dispatch(this.ActiveCharacterView);
			Destroy(this.gameObject);
		}

	}
}
