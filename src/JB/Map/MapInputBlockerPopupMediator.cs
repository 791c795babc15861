/*
 * Connects the map input blocker to the rest of the game: show and hide signals from anywhere
 * toggle the view, and clicks on the blocker are forwarded as MapInputBlockerPopupClickedSignal.
 * The view creates its ClickSignal in Initialize, so OnRegister initializes it before adding the
 * listener, and OnRemove drops all three listeners.
 */
using Welravia.Analytics.Models;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using Welravia.Analytics;

namespace WelraVia.JB.Map
{
	[Mediates(typeof(MapInputBlockerPopupView))]
	public class MapInputBlockerPopupMediator : Mediator
	{
		[Inject]
		public MapInputBlockerPopupView MapInputBlockerPopupView { get; set; }
		
		[Inject]
		public ShowMapInputBlockerPopupSignal ShowMapInputBlockerPopupSignal { get; set; }
		
		[Inject]
		public HideMapInputBlockerPopupSignal HideMapInputBlockerPopupSignal { get; set; }

		[Inject]
		public MapInputBlockerPopupClickedSignal MapInputBlockerPopupClickedSignal { get; set; }

		[Inject]
		public SendAnalyticsSignal SendAnalyticsSignal { get; set; }
		
		public override void OnRegister()
		{
			MapInputBlockerPopupView.Initialize();
			MapInputBlockerPopupView.ClickSignal.AddListener(OnClick);
			ShowMapInputBlockerPopupSignal.AddListener(ShowMapInputBlockerPopup);
			HideMapInputBlockerPopupSignal.AddListener(HideMapInputBlockerPopup);
		}


		public override void OnRemove()
		{
			MapInputBlockerPopupView.ClickSignal.RemoveListener(OnClick);
			ShowMapInputBlockerPopupSignal.RemoveListener(ShowMapInputBlockerPopup);
			HideMapInputBlockerPopupSignal.RemoveListener(HideMapInputBlockerPopup);
		}

		private void OnClick()
		{
			MapInputBlockerPopupClickedSignal.Dispatch();
		}

		private void ShowMapInputBlockerPopup()
		{
			MapInputBlockerPopupView.Show();
		}

		private void HideMapInputBlockerPopup()
		{
			MapInputBlockerPopupView.Hide();
		}
	}
}
