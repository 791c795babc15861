using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Episodes
{
	public interface IEpisode
	{
		string Name { get; }
		int EpisodeNumber { get; }
		string PlayerID { get; set; }
		string OpponentID { get; set; }
		string MatchID { get; set; }
		string TournamentID { get; set; }
		string Area { get; }
		string Next { get; }
		EpisodeType EpisodeType { get; }
		int DeckMaxCount { get; }
		Story Story { get; }
		List<CharacterTypePair> Configuration { get; }
		ImageTextPair Intro { get; }
		List<string> CardsToUnlock { get; set; }
		List<string> SpellsToUnlock { get; set; }
		Outro Outro { get; }
		List<Reward> Rewards { get; }
		List<Requirement> Requirements { get; }
		List<Character> OpponentCharacters { get; }
		bool OpponentIsAI { get; set; }

		void UpdateTo(IEpisode episode);
		/// <summary>
		/// The arguments go player, opponent, match, then tournament; all four are strings, so
		/// swapping two still compiles.
		/// </summary>
		void SetMatchIDs(string playerID, string opponentID, string matchID, string tournamentID);
	}

	public interface IEpisodeService
	{
		/// <summary>
		/// LoadEpisode answers through this signal, while GetEpisode returns a concrete Episode
		/// directly.
		/// </summary>
		Signal<IEpisode> EpisodeLoadedSignal { get; }
		void LoadEpisode(string episode);
		Episode GetEpisode(string episodeName);
	}
}
