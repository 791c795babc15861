using System.Collections.Generic;

namespace WelraVia.JB.Collection
{
	/// <summary>
	/// Each collection is itself a string-keyed dictionary, reachable by its indexer or by its Get
	/// method.
	/// </summary>
	public interface ICharacterCollection : IDictionary<string, Character>, IPersistable
	{
		Character GetCharacter(string characterName);
	}

	public interface ISpellCollection : IDictionary<string, Spell>, IPersistable
	{
		Spell GetSpell(string spellName);
	}
}
