namespace WelraVia.JB.Episodes
{
	public enum ConfigurationType
	{
		ShouldNotDie,
		CannotAttack,
		FirstToAttack,
		AlreadyPresent
	}

	/// <summary>
	/// Story is 0, so an episode type that is never set reads as Story.
	/// </summary>
	public enum EpisodeType
	{
		Story,
		Arena,
		Multiplayer,
		Tournament,
		PvPWithBot
	}
}
