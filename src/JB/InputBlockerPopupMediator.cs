/*
 * Shows and hides the input blocker popup in response to two injected signals. OnRegister first
 * initializes the view, which caches the CanvasGroup that Show and Hide use, and then subscribes.
 * OnRemove unsubscribes both handlers.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace WelraVia.JB
{
	[Mediates(typeof(InputBlockerPopupView))]
	public class InputBlockerPopupMediator : Mediator
	{
		[Inject]
		public InputBlockerPopupView InputBlockerPopupView { get; set; }
		[Inject]
		public ShowInputBlockerPopupSignal ShowInputBlockerPopupSignal { get; set; }
		[Inject]
		public HideInputBlockerPopupSignal HideInputBlockerPopupSignal { get; set; }

		public override void OnRegister()
		{
			InputBlockerPopupView.Initialize();

			ShowInputBlockerPopupSignal.AddListener(ShowInputBlockerPopup);
			HideInputBlockerPopupSignal.AddListener(HideInputBlockerPopup);
		}

	
		public override void OnRemove()
		{
			ShowInputBlockerPopupSignal.RemoveListener(ShowInputBlockerPopup);
			HideInputBlockerPopupSignal.RemoveListener(HideInputBlockerPopup);
		}

		private void ShowInputBlockerPopup()
		{
			InputBlockerPopupView.Show();
		}

		private void HideInputBlockerPopup()
		{
			InputBlockerPopupView.Hide();
		}
	}
}
