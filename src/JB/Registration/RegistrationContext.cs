/*
 * Signal context whose only binding gives each RegistrationView a RegistrationMediator.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.context.impl;

namespace WelraVia.JB.Registration{
	public class RegistrationContext : SignalContext {
		public RegistrationContext(ContextView contextView) : base(contextView){}
		protected override void mapBindings() {
			mediationBinder.Bind<RegistrationView> ().To<RegistrationMediator> ();
		}
	}
}
