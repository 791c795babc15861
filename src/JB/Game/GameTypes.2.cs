namespace WelraVia.JB.Game
{
	public enum CharacterPositionType
	{
		Instantiation,
		EntryPoint,
		DropZone,
		Dead
	}

	public enum CharacterState
	{
		Idle,
		CanAttack,
		Run,
		Melee,
		Attacked,
		Dead,
		Range
	}

	public enum EndGameType
	{
		Won,
		Lost
	}

	public enum EndTurnType
	{
		Player,
		Opponent
	}

	/// <summary>
	/// Lanes start at 1, so default(GameLane) is 0 and matches no named lane; Hero is 3.
	/// </summary>
	public enum GameLane
	{
		LaneOne = 1,
		LaneTwo = 2,
		Hero = 3
	}
}
