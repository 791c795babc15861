namespace WelraVia.JB
{
	public enum ProjectileType
	{
		Arrow,
		Rock
	}

	/// <summary>
	/// Common is 0, so a rarity that is never set reads as Common.
	/// </summary>
	public enum RaceType
	{
		Common,
		Rare,
		Legendary
	}

	public enum UnitType
	{
		Melee,
		Range
	}
}
