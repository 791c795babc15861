/*
 * Starts the deck screen's dependency-injection context when this object wakes.
 */
using UnityEngine;
using strange.extensions.context.impl;

namespace WelraVia.JB.Deck
{
	public class DeckBootstrap : ContextView
	{

		// Use this for initialization
		void Awake()
		{
			context = new DeckContext(this);
		}
	}
}
