/*
 * Fills the character collection view from the injected active characters and turns card clicks
 * into info popups. On register, the view's card map is created, the cards are built, and each
 * card's click signal is hooked; on removal, those hooks are taken off again. A click first
 * dispatches SetCharacterForInfoSignal, which CharacterInfoPopupMediator uses to fill the popup,
 * and only then shows the popup.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using WelraVia.JB;

namespace WelraVia.JB.Collection
{
	public class CharacterCollectionMediator : Mediator
	{
		public CharacterCollectionMediator()
		{
		}

		[Inject]
		public IPlayer Player { get; set; }

		[Inject]
		public IActiveCharacterCollection ActiveCharacterCollection{ get; set;}

		[Inject]
		public CharacterCollectionView CharacterCollectionView { get; set; }

		[Inject]
		public SetCharacterForInfoSignal SetCharacterForInfoSignal { get; set; }

		public override void OnRegister ()
		{
			// Must run before SetCardCollection, since it creates the CardViews map that
			// SetCollection fills.
			CharacterCollectionView.Initialize ();
			SetCardCollection (ActiveCharacterCollection);
		}	

		public override void OnRemove()
		{
			foreach (var pair in CharacterCollectionView.CardViews)
			{
				pair.Value.ClickedSignal.RemoveListener(OnClick);
			}
		}


		private void SetCardCollection(IActiveCharacterCollection characterCollection)
		{
			CharacterCollectionView.SetCollection (ActiveCharacterCollection);
			foreach (var pair in CharacterCollectionView.CardViews)
			{
				pair.Value.ClickedSignal.AddListener(OnClick);
			}
		}

		private void OnClick(CharacterCardView characterCardView)
		{
			SetCharacterForInfoSignal.Dispatch (characterCardView);
			characterCardView.CharacterInfoPopup.SetActive (true);
		}
	}
}
