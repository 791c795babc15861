using System.Collections.Generic;

namespace WelraVia.JB
{
	/// <summary>
	/// It is itself a string-keyed dictionary, so packs are reachable by key as well as through
	/// GetPack.
	/// </summary>
	public interface IPotions : IDictionary<string, ItemPack>, IPersistable
	{
		ItemPack GetPack(string ItemPackName);
	}
}
