/*
 * Unity entry point for the options scene: on Awake it creates the OptionsContext rooted at this
 * view.
 */
using WelraVia.JB;
using WelraVia.JB.Options;
using strange.extensions.context.impl;

namespace WelraVia.JB.Options
{
	public class OptionsBootstrap : ContextView
	{
		private void Awake()
		{
			context = new OptionsContext(this);
		}
	}
}
