using System.Collections.Generic;

namespace WelraVia.JB
{
	/// <summary>
	/// The coin packs, keyed by pack name.
	/// </summary>
	public interface IItem : IDictionary<string, ItemPack>
	{
	}
}
