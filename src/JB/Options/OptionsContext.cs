/*
 * Sets up the options context, whose one mapping pairs each OptionsView with an OptionsMediator.
 */
using strange.extensions.context.impl;
using WelraVia.JB;

namespace WelraVia.JB.Options
{
	public class OptionsContext : SignalContext
	{
		public OptionsContext
		(ContextView contextView)
			: base(contextView)
		{
		}

		protected override void mapBindings()
		{
			mediationBinder.Bind<OptionsView>().To<OptionsMediator>();
		}
	}
}
