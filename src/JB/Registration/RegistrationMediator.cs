/*
 * Creates the registration view's click signal and routes its three button types. Login loads the
 * Login scene, while Register and Activate only write a debug log. The listener is added in
 * OnRegister and removed in OnRemove, and any other button type is ignored.
 */
using WelraVia.JB.MainMenu;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Registration{
	public class RegistrationMediator : Mediator {
		[Inject]
		public RegistrationView RegistrationView { get; set; }
		public override void OnRegister(){
			RegistrationView.Initialize();
			RegistrationView.ClickSignal.AddListener(OnClick);
		}
		public override void OnRemove(){
			RegistrationView.ClickSignal.RemoveListener(OnClick);
		}
		private void OnClick(RegistrationButtonType type){
			switch (type){
			case RegistrationButtonType.Register:
				Register();
				break;
			case RegistrationButtonType.Activate:
				Activate();
				break;
			case RegistrationButtonType.Login:
				Login();
				break;
			}
		}
		private void Login()
		{
			Application.LoadLevel("Login");
		}
		private void Activate(){
			Debug.Log("Activate clicked");
		}
		private void Register(){
			Debug.Log ("Register clicked");
		}
	}
}
