/*
 * Confirmation popup with an empty-deck notice; Initialize runs the base setup and then starts
 * hidden.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using WelraVia.JB.Episodes;
using WelraVia.Modules.Common.Popup;

namespace WelraVia.JB.MatchMaking
{
	public class DeckSelectionPopupView : ConfirmationPopup
	{
		public GameObject DeckEmptyNotification;


		public void Initialize()
		{
			base.Initialize ();

			Hide ();

		}
	}
}
