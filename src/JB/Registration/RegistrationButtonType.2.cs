namespace WelraVia.JB.Registration
{

	 /// <summary>
	/// Represents Registration  Button Type
	/// </summary>
	public enum RegistrationButtonType {

        /// <summary>
        /// Register is 0, so an unset button type reads as Register.
        /// </summary>
        Register,
		Activate,
      	Login
		
	}
}
