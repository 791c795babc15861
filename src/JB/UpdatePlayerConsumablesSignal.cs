/*
 * Its payload is the name-to-amount dictionary injected into UpdatePlayerConsumablesCommand.
 */
using System.Collections.Generic;

using strange.extensions.signal.impl;

namespace WelraVia.JB
{
	public class UpdatePlayerConsumablesSignal : Signal<Dictionary<string, int>>
    {
	}
}
