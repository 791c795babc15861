/*
 * Maps pack names to ItemPack entries; GetPack returns null when the name is missing.
 */
using System.Collections.Generic;

namespace WelraVia.JB.Collection
{
	public class CoinPackCollection : Dictionary<string, ItemPack>, IItem
	{
        public ItemPack GetPack(string ItemPackName)
		{
            ItemPack Pack = null;
            TryGetValue(ItemPackName, out Pack);
            return Pack;
		}
	}
}
