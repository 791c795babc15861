/*
 * Context for the HUD, with the standard MVCS setup and no bindings of its own.
 */
using strange.extensions.context.impl;
using UnityEngine;


namespace WelraVia.JB.HUD
{

	public class HUDContext : MVCSContext
	{
		public HUDContext(ContextView contextView) : base(contextView)
		{
		}

		protected override void mapBindings()
		{
		}
	}

}
