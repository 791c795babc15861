/*
 * A StrangeIoC signal with no payload; dispatching it only notifies its listeners.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB
{
	public class DestroyPrevDeckCards : Signal
	{
	}
}
