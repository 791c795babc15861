namespace WelraVia.JB.Login
{
	/// <summary>
	/// Login is 0, so an unset button type reads as Login.
	/// </summary>
	public enum LoginButtonType
	{
		Login,
		Back
	}
}
