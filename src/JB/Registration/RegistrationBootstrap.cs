using WelraVia.JB.UI.Notifications;
using Welravia.RewardedMoments.Service;
using UnityEngine;
using WelraVia.Core.Login;
using WelraVia.JB.MainMenu;
using Welravia.AD.Service;
using WelraVia.JB.Login;
using strange.extensions.context.impl;

namespace WelraVia.JB.Registration{
	public class RegistrationBootstrap : ContextView{
		/// <summary>
		/// Builds the context in Awake so bindings exist before views are mediated.
		/// </summary>
		void Awake(){
			context = new RegistrationContext (this); 
		}
	}
}
