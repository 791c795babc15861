using System.Collections.Generic;

namespace WelraVia.JB.Collection
{
	/// <summary>
	/// The spells the player owns, keyed by name.
	/// </summary>
	public interface IActiveSpellCollection : IDictionary<string, Spell>, IPersistable
	{
	}
}
