using System.Collections.Generic;

namespace WelraVia.JB
{
	/// <summary>
	/// Battle outcome values handed from the game scene to the map and level-up scenes.
	/// </summary>
	public interface ICommonConfig
	{
		bool ShouldShowOutroStory { get; set; }
		bool Won { get; set; }
		IDictionary<Character, int> SkillPoints { get; }
	}
}
