/*
 * Popup view that turns button presses into signals for its mediator and exposes the widgets the
 * mediator fills: coin count, heal cost, heal buttons, portrait container, and the spell and
 * videos-unavailable popups.
 */
using System.Collections.Generic;
using WelraVia.Modules.Common.Popup;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Map
{
	public class ConfigurationIssuePopupView : ConfirmationPopup
	{
		public Text Issue;
		public Image CharacterImage;
		public List<Image> CharacterImages;
		public GameObject HealWithCoinsButton;
		public GameObject HealInfoText;
		public Button HealForFreeButton;
		public GameObject SpellPopup;
		public GameObject VideosNotAvailablePopup;
		public RectTransform ContainerTransform;
		public Text PlayerCoinsCount;
		public Text ConfigurationCost;
        public Signal ClickSignal;
		internal Signal HealClickedSignal;
		internal Signal WatchVideoSignal;
		internal Signal CloseOnVidoesNotAvailableSignal;

		/// <summary>
		/// Creates the portrait list and the signals, then hides the popup; a handler below that
		/// ran before this would find its signal null.
		/// </summary>
		internal void Initialize()
		{
			base.Initialize();
			CharacterImages = new List<Image>();
			ClickSignal = new Signal();
			CloseClickedSignal =  new Signal();
			HealClickedSignal = new Signal();
			WatchVideoSignal = new Signal();
			CloseOnVidoesNotAvailableSignal = new Signal();
			Hide();
		}

		/// <summary>
		/// The mediator answers ClickSignal by loading the Deck scene.
		/// </summary>
		public void OnOpenDeckClick()
		{
			ClickSignal.Dispatch();
		}

		public void OnHealClick()
		{
			HealClickedSignal.Dispatch();
		}

		public void OnHealAsRewardClick()
		{
			WatchVideoSignal.Dispatch();
		}

		public void OnCloseVidoesNotAvailablePopupClick()
		{
			CloseOnVidoesNotAvailableSignal.Dispatch();
		}
	}
}
