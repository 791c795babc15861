/*
 * A StrangeIoC signal carrying no data.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB
{
	public class SpellsSelectedSignal : Signal
	{

	}
}
