/*
 * Its string and int payload match the injected Consumable and Value of
 * RemoveFromPlayerConsumablesCommand.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB
{
    public class RemoveFromPlayerConsumablesSignal : Signal<string, int>
    {
    }
}
