/*
 * Shows the deck selection popup when ShowDeckSelectionPopupSignal fires. Continue moves on to
 * spell selection if the player has at least one character, and otherwise shows the empty-deck
 * notice while the popup stays open. Close plays a sound and hides the popup. Listeners are
 * attached on registration after the view is initialized and detached on removal.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using WelraVia.JB.MultiDeck;
namespace WelraVia.JB.MatchMaking
{
	[Mediates(typeof(DeckSelectionPopupView))]
	public class DeckSelectionPopupMediator : Mediator
	{
		[Inject]
		public DeckSelectionPopupView ChallengeDeckView { get; set; }

		[Inject]
		public ShowDeckSelectionPopupSignal ShowDeckSelectionPopupSignal { get; set; }

		[Inject]
		public ShowSpellSelectionPopupSignal ShowSpellSelectionPopupSignal { get; set; }

		[Inject]
		public IPlayer Player { get; set; }

		[Inject]
		public IMultiDeck multiDeck { get; set; }

		[Inject]
		public SaveDeckSignal saveDeckSignal { get; set; }


		public override void OnRegister()
		{
			ChallengeDeckView.Initialize ();

			ChallengeDeckView.ContinueClickedSignal.AddListener(OnContinueClick);
			ChallengeDeckView.CloseClickedSignal.AddListener(OnCloseClick);

			ShowDeckSelectionPopupSignal.AddListener (ShowPopup);

		}

		private void ShowPopup()
		{
			ChallengeDeckView.Show ();
		}

		private void OnContinueClick()
		{
			Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));

			// With no characters the popup stays open and only the notice appears; spell selection
			// is not requested.
			if (Player.Characters.Count > 0) {

				// The spell selection signal is dispatched before this popup hides.
				ShowSpellSelectionPopupSignal.Dispatch ();
				ChallengeDeckView.Hide ();
			} 
			else {

				ChallengeDeckView.DeckEmptyNotification.SetActive (true);

			}

		}

		private void OnCloseClick()
		{
			Object.Instantiate (Resources.Load ("AudioPrefabs/CloseClick"));
			ChallengeDeckView.Hide ();
		}

		public override void OnRemove()
		{
			ChallengeDeckView.ContinueClickedSignal.RemoveListener(OnContinueClick);
			ChallengeDeckView.CloseClickedSignal.RemoveListener(OnCloseClick);
			ShowDeckSelectionPopupSignal.RemoveListener (ShowPopup);
		}


	}


}
