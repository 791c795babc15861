/*
 * Holds one episode's settings: name, number, area, next episode, type, deck limit, story and
 * outro screens, unlock lists, rewards, requirements and opponent lineup. It also holds match
 * identifiers that are filled in at play time. The constructor sets every configured value.
 * UpdateTo overwrites those values in place from another IEpisode, so code that holds this
 * instance sees the new episode. SetMatchIDs records the session identifiers separately, and
 * UpdateTo leaves them alone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelraVia.JB.Episodes {

    /// <summary>
    /// Binds a character name to a ConfigurationType; Episode.Configuration holds a list of these.
    /// </summary>
    public class CharacterTypePair {
        public CharacterTypePair (string character, ConfigurationType type)
		{
			Character = character;
			Type = type;
		}

		public String Character { get; private set; }
		public ConfigurationType Type { get; private set; }
	}

    public class Episode : IEpisode {

		/// <summary>
		/// This is the only constructor, so Json.NET calls it when EpisodeService deserializes,
		/// matching JSON properties to these parameter names.
		/// </summary>
		public Episode (
			String name,
			int episodeNumber,
			String area,
			String next,
			EpisodeType episodeType,
			int deckMaxCount,
			Story story,
            List<CharacterTypePair> configuration,
            ImageTextPair intro,
            List<String> cardsToUnlock,
            List<String> spellsToUnlock,
            Outro outro,
            List<Reward> rewards,
            List<Requirement> requirements,
            List<Character> opponentCharacters,
            bool opponentIsAI = false
        ) {
			Name = name;
			EpisodeNumber = episodeNumber;
			Area = area;
			Next = next;
			EpisodeType = episodeType;
			DeckMaxCount = deckMaxCount;
			Story = story;
            Configuration = configuration;
            Intro = intro;
            CardsToUnlock = cardsToUnlock;
			SpellsToUnlock = spellsToUnlock;
			Outro = outro;
            Rewards = rewards;
            Requirements = requirements;
            OpponentCharacters = opponentCharacters;
            OpponentIsAI = opponentIsAI;
        }

        public String Name { get; private set; }
        public int EpisodeNumber { get; private set; }

        /// <summary>
        /// These four identifiers are set through SetMatchIDs, not the constructor, and UpdateTo
        /// does not copy them.
        /// </summary>
        public String PlayerID { get; set; }
        public String OpponentID { get; set; }

        public String MatchID { get; set; }
        public String TournamentID { get; set; }
        
        public String Area { get; private set; }

        public String Next { get; private set; } // Name of Next Episode
        public EpisodeType EpisodeType { get; private set; }
        public int DeckMaxCount { get; private set; }

        public Story Story { get; private set; }

        public List<CharacterTypePair> Configuration { get; private set; }

        public ImageTextPair Intro { get; private set; }

        /// <summary>
        /// Both unlock lists have public setters, unlike most settings, so they can be replaced
        /// after construction.
        /// </summary>
        public List<String> CardsToUnlock { get; set; }
        public List<String> SpellsToUnlock { get; set; }

        public Outro Outro { get; private set; }

        public List<Reward> Rewards { get; private set; }
        public List<Requirement> Requirements { get; private set; }

        public List<Character> OpponentCharacters { get; private set;}
        public bool OpponentIsAI { get; set; }

        /// <summary>
        /// Assigns each configured value from the given episode, so lists are shared with the
        /// source by reference, not cloned. PlayerID, OpponentID, MatchID, TournamentID and
        /// OpponentIsAI keep their current values.
        /// </summary>
        public void UpdateTo(IEpisode episode)
		{
			Name = episode.Name;
			EpisodeNumber = episode.EpisodeNumber;
			Area = episode.Area;
			Next = episode.Next;
			EpisodeType = episode.EpisodeType;
			DeckMaxCount = episode.DeckMaxCount;
			Story = episode.Story;
			Configuration = episode.Configuration;
			Intro = episode.Intro;
			CardsToUnlock = episode.CardsToUnlock;
			SpellsToUnlock = episode.SpellsToUnlock;
			Outro = episode.Outro;
			Rewards = episode.Rewards;
			Requirements = episode.Requirements;
            OpponentCharacters = episode.OpponentCharacters;
        }
        
        public void SetMatchIDs(String playerID, String opponentID, String matchID, String tournamentID)
        {
            PlayerID = playerID;
            OpponentID = opponentID;
            MatchID = matchID;
            TournamentID = tournamentID;
        }

    }

} 
