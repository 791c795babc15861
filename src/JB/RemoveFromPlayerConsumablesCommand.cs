/*
 * Lowers one of the player's consumable counts by the injected amount, clamping the result at
 * zero, and logs rather than rethrows any exception from the update.
 */
using UnityEngine;

using strange.extensions.command.impl;

namespace WelraVia.JB
{
    public class RemoveFromPlayerConsumablesCommand : Command
    {
        public RemoveFromPlayerConsumablesCommand()
        {
        }

        [Inject]
        public IPlayer Player { get; set; }
        [Inject]
        public string Consumable { get; set; }
        [Inject]
        public int Value { get; set; }

        public override void Execute()
        {
            try
            {
                Player.Consumables[Consumable] -= Value;
                // Example: 3 minus 5 gives -2, which is then set to 0.
                if (Player.Consumables[Consumable] < 0)
                {
                    Player.Consumables[Consumable] = 0;
                }
            }
            catch (System.Exception exc)
            {
                Debug.Log(exc.ToString());
            }
           
        }
    }
}
