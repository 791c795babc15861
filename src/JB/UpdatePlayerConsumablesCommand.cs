/*
 * Adds each amount in the injected dictionary to the player's consumable with the same key. A
 * negative amount lowers the count, with no clamp at zero. The same fixed message is logged after
 * the loop whatever was added.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;

namespace WelraVia.JB
{
    public class UpdatePlayerConsumablesCommand : Command
    {
        public UpdatePlayerConsumablesCommand()
        {
        }

        [Inject]
        public Dictionary<string, int> ToBeUpdatedConsumables { get; set; }
        [Inject]
        public IPlayer Player { get; set; }

        public override void Execute()
        {
            Retain();
            // Example: with an entry of 50 for a key whose count is 100, that count becomes 150.
            foreach (KeyValuePair<string, int> item in ToBeUpdatedConsumables)
            {
                Player.Consumables[item.Key] += item.Value;
            }

            Debug.Log("ad bonus reward sucessful ===");
            Release();
        }
    }
}
