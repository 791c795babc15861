namespace WelraVia.JB.Shop
{
	/// <summary>
	/// Represents Shop Type.
	/// </summary>
	public enum ShopType
	{
		/// <summary>
		/// Back sits at 3, not last; Potions and the two not-enough-coins members follow at 4 to 6.
		/// </summary>
		Cards,
		Coins,
		Spells,
		Back,
		Potions,
        NotEnoughCoins,
        NotEnoughCoinsBuy
	}
}
