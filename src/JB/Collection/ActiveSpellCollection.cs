/*
 * Maps spell names to Spell objects; GetSpell returns the matching spell, or null when the name is
 * absent.
 */
using System.Collections.Generic;
using WelraVia.JB;
using Newtonsoft.Json;

namespace WelraVia.JB.Collection
{
	public class ActiveSpellCollection : Dictionary<string, Spell>, IActiveSpellCollection
	{
		public Spell GetSpell(string spellName)
		{
			Spell spell = null;
			TryGetValue(spellName, out spell);
			return spell;
		}

	}
}
