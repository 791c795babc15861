/*
 * A plain data record for a shop item pack: name, cost and price text, count, item and shop types,
 * description, a real-currency flag, heal capacity, SKU and in-app item type.
 */
using System;
using WelraVia.JB.Shop;
using Welravia.InAppPurchases.Model;

namespace WelraVia.JB
{
	public class ItemPack 
	{
        public string Name;
        public int Cost; 
        public string priceString;
		public int Number;
		public ItemType Type;
		public string ShopName;
        public string Description;
        public bool IsCurrencyReal;
        public int HealCapacity;
        public string SKU;
        public InAppItemType ShopItemType;
	}
}
