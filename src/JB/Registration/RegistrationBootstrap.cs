/*
 * Creates the registration context when this context view wakes.
 */
using UnityEngine;
using WelraVia.JB.MainMenu;
using WelraVia.JB.Login;
using strange.extensions.context.impl;

namespace WelraVia.JB.Registration{
	public class RegistrationBootstrap : ContextView{
		void Awake(){
			context = new RegistrationContext (this); 
		}
	}
}
