namespace WelraVia.JB.Achievements {

	/// <summary>
	/// Represents Button Type in Achievements Popup
	/// </summary>
	public enum AchievementsButtonType {
		/// <summary>
		/// This is the only member, so every value of this type, including the default, is Close.
		/// </summary>
		Close
	}
}
