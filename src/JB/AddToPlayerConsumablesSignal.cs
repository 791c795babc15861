/*
 * A StrangeIoC signal whose string and int payload matches the injected Consumable and Value of
 * AddToPlayerConsumablesCommand.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB
{
    public class AddToPlayerConsumablesSignal : Signal<string, int>
    {
    }
}
