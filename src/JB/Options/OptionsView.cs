/*
 * Exposes one public handler per options control, each dispatching ClickSignal with the matching
 * OptionsType so the mediator can act on it. ClickSignal stays null until Initialize runs, so a
 * handler called before then throws NullReferenceException.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Options
{
	public class OptionsView : View
	{
		internal Signal<OptionsType> ClickSignal { get; private set; }

		internal void Initialize()
		{
			ClickSignal = new Signal<OptionsType>();
		}
		public void OnFacebookLogoutClick()
		{
			ClickSignal.Dispatch(OptionsType.Facebook);
		}
		public void OnGoogleLogoutClick()
		{
			ClickSignal.Dispatch(OptionsType.Google);
		}
		public void OnGameDialoguesToggle()
		{
			ClickSignal.Dispatch(OptionsType.GameDialogues);
		}
		public void OnMusicValueChange()
		{
			ClickSignal.Dispatch(OptionsType.MusicEffects);
		}
		public void OnSoundValueChange()
		{
			ClickSignal.Dispatch(OptionsType.SoundEffects);
		}
		public void OnConnectedDevicesToggle()
		{
			ClickSignal.Dispatch(OptionsType.ConectedDevices);
		}
		public void OnBackClick()
		{
			ClickSignal.Dispatch(OptionsType.Back);
		}
	}
}
