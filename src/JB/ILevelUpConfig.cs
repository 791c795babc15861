namespace WelraVia.JB
{
	/// <summary>
	/// Per-character level-up data plus a threshold for each level.
	/// </summary>
	public interface ILevelUpConfig
	{
		int CharacterMaxLevel { get; }
		ILevelUpData GetLevelUpData(string characterName);
		int GetThresholdForLevel(int level);
	}
}
