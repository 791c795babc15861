namespace WelraVia.JB.HUD
{
	/// <summary>
	/// Declared internal, so code outside this assembly can't name these button types.
	/// </summary>
	internal enum HUDButtonType
	{
		AddCoin,
		AddGem
	}
}
