/*
 * Maps spell names to Spell objects; GetSpell returns null rather than throwing when the name is
 * absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using WelraVia.JB;

namespace WelraVia.JB.Collection
{
	public class SpellCollection : Dictionary<string, Spell>, ISpellCollection
	{
		public Spell GetSpell(string spellName)
		{
			Spell spell = null;
			TryGetValue(spellName, out spell);
			return spell;
		}

	}
}
