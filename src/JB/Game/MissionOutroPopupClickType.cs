namespace WelraVia.JB.Game
{
	/// <summary>
	/// Replay is 0, so an unset click type reads as a replay.
	/// </summary>
	public enum MissionOutroPopupClickType
	{
		Replay,
		Continue,
		AdBonus
	}

}
