/*
 * Holds the registration form's fields and buttons and turns each button click into one
 * ClickSignal dispatch tagged with a RegistrationButtonType. The public On...Click methods serve
 * as UI button handlers. Initialize must run first, or ClickSignal is still null when they
 * dispatch.
 */
using WelraVia.JB.MainMenu;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Registration
{
	public class RegistrationView : View
	{
		public InputField UserName;
		public InputField EmailId;
		public InputField Password;
		public Button	  Register;
		public Text       Notification;
		public Button	  Login;
		public InputField Token;
		public Button	  Activate;
		internal Signal<RegistrationButtonType> ClickSignal { get; private set;}
		internal void Initialize()
		{
			ClickSignal = new Signal<RegistrationButtonType>();
		}

		public void OnRegisterClick()
		{
			ClickSignal.Dispatch(RegistrationButtonType.Register);
		} 
		public void OnActivateClick()
		{
			ClickSignal.Dispatch(RegistrationButtonType.Activate);
		} 
		public void OnLoginClick()
		{
			ClickSignal.Dispatch(RegistrationButtonType.Login);
		} 
	}
}
