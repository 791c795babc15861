using System.Collections.Generic;

namespace WelraVia.JB
{
	/// <summary>
	/// Persistable game settings: the active area and episode, multiplayer currency values and
	/// tutorial progress.
	/// </summary>
	public interface IConfiguration : IPersistable
	{
		string ActiveAreaName { get; }
		string ActiveEpisodeName { get; }
		Area ActiveArea { get; }
		List<string> CompletedEpisodeList { get; }
		string CurrencyTypeForMultiplayer { get; set; }
		int CurrencyValueForMultiplayer { get; }
		int CoinNeededForMultiplayer { get; }
		int GemNeededForMultiplayer { get; }
		int TutorialStepsLeft { get; set; }

		Area GetArea(string areaName);
		void Configure(string areaName, string episodeName);
	}
}
