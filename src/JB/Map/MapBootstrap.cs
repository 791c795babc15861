/*
 * Creates the map scene's MapContext on Awake, with this view as its root.
 */
using strange.extensions.context.impl;

namespace WelraVia.JB.Map
{
	public class MapBootstrap : ContextView
	{
		void Awake()
		{
			context = new MapContext(this);
		}
	}
}
