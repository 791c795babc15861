using strange.extensions.context.impl;
using strange.extensions.injector.api;

namespace WelraVia.Core
{
	/// <summary>
	/// A module's bindings, added to the given context's injection binder by Bind.
	/// </summary>
	public class Bindings
	{
		private readonly MVCSContext context;

		public Bindings(MVCSContext context)
		{
			this.context = context;
		}

		protected ICrossContextInjectionBinder injectionBinder
		{
			get { return context.injectionBinder; }
		}

		public virtual void Bind()
		{
		}
	}
}
