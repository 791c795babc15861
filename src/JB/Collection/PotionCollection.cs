/*
 * Maps pack names to ItemPack potions; GetPack returns null for an unknown name.
 */
using System.Collections.Generic;

namespace WelraVia.JB.Collection
{
	public class PotionCollection : Dictionary<string, ItemPack>, IPotions
	{
        public ItemPack GetPack(string ItemPackName)
		{
            ItemPack Pack = null;
            TryGetValue(ItemPackName, out Pack);
            return Pack;
		}
	}
}
