/*
 * Adds an amount to one of the player's consumable counts, using the consumable name and amount
 * injected into the command; any exception from the update is logged with Debug.Log and not
 * rethrown, so the command still ends normally.
 */
using UnityEngine;

using strange.extensions.command.impl;

namespace WelraVia.JB
{
    public class AddToPlayerConsumablesCommand : Command
    {
        public AddToPlayerConsumablesCommand()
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
                Player.Consumables[Consumable] += Value;
            }
            catch (System.Exception exc)
            {
                Debug.Log(exc.ToString());
            }
        }
    }
}
