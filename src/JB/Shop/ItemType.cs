using UnityEngine;

namespace WelraVia.JB.Shop{
	/// <summary>
	/// Represents Type of Item.
	/// </summary>
	public enum ItemType
	{
		/// <summary>
		/// Meat is 0 and Card is 5, so an unset item type reads as Meat.
		/// </summary>
		Meat,
		HoneyPot,
		Banana,
		Coin,
		Spell,
		Card
	}
}
