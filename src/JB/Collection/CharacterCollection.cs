/*
 * Maps character names to Character objects; GetCharacter returns null instead of throwing when
 * the name is missing.
 */
using System.Collections.Generic;

namespace WelraVia.JB.Collection
{
	public class CharacterCollection : Dictionary<string, Character>, ICharacterCollection
	{
		public Character GetCharacter(string characterName)
		{
			Character character = null;
			TryGetValue(characterName, out character);
			return character;
		}

	}
}
