/*
 * Scene root that creates the game's GameContext when the object awakes.
 */
using strange.extensions.context.impl;

using WelraVia.JB.Game;

namespace WelraVia.JB.Game
{
	public class GameBootstrap : ContextView
	{
		void Awake()
		{
			context = new GameContext(this);
		}
	}
}
