using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using strange.extensions.signal.impl;
using WelraVia.JB.Episodes;
using WelraVia.JB.HintPopups;

namespace WelraVia.JB
{
	public interface IPlayer : IPersistable
	{
		/// <summary>
		/// Json.NET skips members marked JsonIgnore, so neither coin signal is saved or restored
		/// with the player.
		/// </summary>
		[JsonIgnore]
		Signal<int> ConsumedPlayerCoinsSignal { get; set; }
		[JsonIgnore]
		Signal<int> AddedToPlayerCoinsSignal { get; set; }

		/// <summary>
		/// Characters has no setter, so the list can't be replaced through this interface, while
		/// Spells can.
		/// </summary>
		List<Character> Characters { get; }
		List<Spell> Spells { get; set; }
		List<string> CharacterNames { get; set; }
		List<string> SpellNames { get; set; }

		string Name { get; set; }
		string ID { get; set; }
		int HonorPoints { get; set; }
		int XP { get; set; }
		int Level { get; set; }
		/// <summary>
		/// DateTime members that are never assigned hold DateTime.MinValue, never null.
		/// </summary>
		DateTime LastActivity { get; set; }
		int WinStreak { get; set; }
		int LossStreak { get; set; }
		int NumberOfWins { get; set; }
		int NumberOfGamesPlayed { get; set; }
		int CurrentEpisodeNumber { get; set; }
		int NumberOfUnitsDefeated { get; set; }
		int NumberOfAchievementsCompleted { get; set; }
		DateTime LastVisitedTimeOfAchievement { get; set; }
		DateTime LastVisitedTimeOfQuest { get; set; }
		bool IsAPayingUser { get; set; }
		bool IsAdUser { get; set; }
		bool ArenaVisited { get; set; }
		DateTime LoginDate { get; set; }
		int ConsecutiveDays { get; set; }
		bool BonusEligible { get; set; }
		DateTime BonusClaimDate { get; set; }
		bool IsDailyBonusEligible { get; set; }
		string DailyBonusType { get; set; }
		int DailyBonusValue { get; set; }
		/// <summary>
		/// Consumables is get-only too; it maps a string key to an int.
		/// </summary>
		IDictionary<string, int> Consumables { get; }
		HintType LastShownHintType { get; set; }
		DateTime LastHintShownAt { get; set; }

		void AddToCachedConsumables(string character, Requirement requirement);
		void ResetCachedConsumables(string character);
		void ClearCachedConsumables();
		void AddCharacter(Character character);
		void AddCharacter(Character character, bool addToNames);
		void AddSpell(Spell spell);
		void ConsumeCoins(int count);
		void AddCoins(int count);
		void RemoveCharacter(Character character);
		void RemoveSpell(Spell spell);
		void RemoveCharacters(int count);
		void SetPlayerID(string id);
		Character GetCharacter(string characterName);
	}
}
