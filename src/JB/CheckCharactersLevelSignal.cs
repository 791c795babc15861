/*
 * A StrangeIoC signal whose payload is a list of characters.
 */
using System.Collections.Generic;

using strange.extensions.signal.impl;

namespace WelraVia.JB
{
	public class CheckCharactersLevelSignal : Signal<List<Character>>
	{
	}
}
