/*
 * Keeps the character info popup in sync with the card last clicked. It listens on
 * SetCharacterForInfoSignal and copies the card's character name, long description and a sprite
 * from the "Card" atlas into the popup. It also listens on the view's close signal to hide the
 * popup, and both listeners are removed in OnRemove.
 */
using UnityEngine.UI;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using WelraVia.Atlas;
using WelraVia.JB;

namespace WelraVia.JB.Collection
{
	public class CharacterInfoPopupMediator : Mediator
	{
		[Inject]
		public CharacterInfoPopupView CharacterInfoPopupView { get; set; }

		[Inject]
		public SetCharacterForInfoSignal SetCharacterForInfoSignal { get; set; }

		public override void OnRegister ()
		{
			// Initialize creates CloseClickedSignal, so it must precede the AddListener call
			// below.
			CharacterInfoPopupView.Initialize ();
			this.SetCharacterForInfoSignal.AddListener (SetCharacter);
			CharacterInfoPopupView.CloseClickedSignal.AddListener(OnCloseClick);
		}	

		public override void OnRemove()
		{
			CharacterInfoPopupView.CloseClickedSignal.RemoveListener (OnCloseClick);
			this.SetCharacterForInfoSignal.RemoveListener (SetCharacter);
		}

		private void OnCloseClick()
		{
			CharacterInfoPopupView.CharacterInfoPopup.SetActive(false);
		}

		private void SetCharacter(CharacterCardView characterCardView)
		{
			Character character = characterCardView.Character;
			CharacterInfoPopupView.CharacterName.text = character.Name;

            CharacterInfoPopupView.LongDescription.text = character.LongDescription;
            CharacterInfoPopupView.CharacterImage.sprite = AtlasManager.GetInstance().GetSprite("Card", character.Name);
		}

	}
}
