namespace WelraVia.JB.Login
{

	 /// <summary>
	/// Represents Login Button Type.
	/// </summary>
	public enum LoginButtonType {

		/// <summary>
		/// Login is 0, so an unset button type reads as Login.
		/// </summary>
		Login,
		Back
	}
}
