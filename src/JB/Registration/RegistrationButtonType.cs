namespace WelraVia.JB.Registration
{
	/// <summary>
	/// Register is 0, so an unset button type reads as Register.
	/// </summary>
	public enum RegistrationButtonType
	{
		Register,
		Activate,
		Login
	}
}
