namespace WelraVia.JB.Game
{
	/// <summary>
	/// Represents current button type on Outro popup.
	/// </summary>
	public enum MissionOutroPopupClickType
	{
		/// <summary>
		/// Replay is 0, so an unset click type reads as a replay.
		/// </summary>
		Replay,
		Continue,
		AdBonus
	}

}
