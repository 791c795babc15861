/*
 * Removes every character from the player, one at a time, through Player.RemoveCharacter.
 */
using System.Collections.Generic;

using strange.extensions.command.impl;

namespace WelraVia.JB
{
    public class EmptyDeckCommand : Command
    {
        public EmptyDeckCommand()
        {
        }

        [Inject]
        public IPlayer Player { get; set; }

        public override void Execute()
        {
            Retain();
            // The loop runs over a copy, so changes RemoveCharacter makes to Player.Characters
            // cannot disturb the enumeration.
            var characterList = new List<Character>(Player.Characters);
            foreach (Character character in characterList)
            {
                Player.RemoveCharacter(character);
            }
            Release();
        }
    }
}
