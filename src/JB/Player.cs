/*
 * Holds a player's persisted progress and the in-memory objects rebuilt from it. CharacterNames
 * and SpellNames are serialized, while Characters and Spells are JsonIgnore lists filled by the
 * loader through the false overloads of AddCharacter and AddSpell. The true overloads keep names
 * and objects in step. Consumables is a counter map that CachedConsumables reserves against per
 * character. Coin changes are announced through two signals created in Init after injection.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using WelraVia.JB.Collection;
using WelraVia.JB.Episodes;
using WelraVia.JB.HintPopups;

namespace WelraVia.JB
{
    public class Player : IPlayer, IPersistable
    {
        /// <summary>
        /// Newtonsoft can build a deserialized Player through this constructor by matching
        /// parameter names. Characters, Spells and CachedConsumables start empty either way, while
        /// the coin signals stay null until Init runs.
        /// </summary>
        public Player(List<string> characterNames, List<string> spellNames, int honorPoints, int xp, int level, DateTime lastActivity, Dictionary<string, int> consumables)
        {
            Characters = new List<Character>();
            Spells = new List<Spell>();

            CharacterNames = characterNames;
            SpellNames = spellNames;
            HonorPoints = honorPoints;
            XP = xp;
            LastActivity = lastActivity;
            Level = level;
            Consumables = consumables;

            CachedConsumables = new Dictionary<string, Requirement>();
        }

        [JsonIgnore]
        public List<Character> Characters { get; private set; }
        [JsonIgnore]
        public List<Spell> Spells { get; set; }

        public List<string> CharacterNames { get; set; }
        public List<string> SpellNames { get; set; }

        public string Name { get; set; }
		public string ID { get; set; }

        public int HonorPoints { get; set; }
        public int XP { get; set; }
        public int Level { get; set; }
        public IDictionary<string, int> Consumables { get; private set; }

        public DateTime LastActivity { get; set; }

        public int WinStreak { get; set; }

        public int LossStreak { get; set; }

        public int NumberOfWins { get; set; }

        public int NumberOfGamesPlayed { get; set; }

        public int NumberOfUnitsDefeated { get; set; }

        public int NumberOfAchievementsCompleted { get; set; }

        public DateTime LastVisitedTimeOfAchievement { get; set; }

        public DateTime LastVisitedTimeOfQuest { get; set; }

        public bool IsAPayingUser { get; set; }
        public bool IsAdUser { get; set; }

        public bool ArenaVisited { get; set; }

        public DateTime LoginDate { get; set; }

        public int ConsecutiveDays { get; set; }

        public bool BonusEligible { get; set; }

        public DateTime BonusClaimDate { get; set; }

        public bool IsDailyBonusEligible { get; set; }
        public string DailyBonusType { get; set; }
        public int DailyBonusValue { get; set; }

        public int CurrentEpisodeNumber { get; set; }

        /// <summary>
        /// Maps a character to the requirement already deducted from Consumables for it, so the
        /// amount can be refunded later.
        /// </summary>
        [JsonIgnore]
        public IDictionary<string, Requirement> CachedConsumables { get; private set; }

        [JsonIgnore]
        public Signal<int> ConsumedPlayerCoinsSignal { get; set; }
        [JsonIgnore]
        public Signal<int> AddedToPlayerCoinsSignal { get; set; }

        public HintType LastShownHintType { get; set; }

        public DateTime LastHintShownAt { get; set; }

        [JsonIgnore]
        [Inject]
        public ICharacterCollectionsService CharacterCollectionsService { get; set; }

        [JsonIgnore]
        [Inject]
        public ICharacterCollection characterCollection { get; set; }

        [PostConstruct]
        public void Init()
        {
            ConsumedPlayerCoinsSignal = new Signal<int>();
            AddedToPlayerCoinsSignal = new Signal<int>();
        }
        /// <summary>
        /// Deducts immediately. With 100 Coin and a requirement of 30 Coin, Coin drops to 70 and
        /// the entry is kept for refunding. Reserving again for the same character replaces the
        /// entry and deducts again, so only the newest amount is refundable.
        /// </summary>
        public void AddToCachedConsumables(string character, Requirement requirement)
        {
            CachedConsumables[character] = requirement;
            Consumables[requirement.Name] -= requirement.Count;
        }

        /// <summary>
        /// Refunds the reserved amount and drops the entry, so a second call without a new
        /// reservation does nothing.
        /// </summary>
        public void ResetCachedConsumables(string character)
        {
            Requirement requirement;
            if(CachedConsumables.TryGetValue(character, out requirement))
            {
                Consumables[requirement.Name] += requirement.Count;
                CachedConsumables.Remove(character);
            }
        }

        /// <summary>
        /// Forgets every reservation without refunding, so the deducted amounts stay spent.
        /// </summary>
        public void ClearCachedConsumables()
        {
            CachedConsumables.Clear();
        }

        public void AddCharacter(Character character)
        {
            // The duplicate check is on the Character object in Characters; the name is added only
            // together with a new object.
            if (!Characters.Contains(character))
                AddCharacter(character, true);
        }

        /// <summary>
        /// With addToName false only Characters gets the character, as when rebuilding it from the
        /// loaded CharacterNames.
        /// </summary>
        public void AddCharacter(Character character, bool addToName)
        {
            if (addToName)
            {
                CharacterNames.Add(character.Name);
            }
            Characters.Add(character);
        }

        public void RemoveCharacter(Character character)
        {
            // Acts only when the name is listed. List.Remove takes out the first matching name and
            // the first equal Character.
            if (CharacterNames.Contains(character.Name))
            {
                CharacterNames.Remove(character.Name);
                Characters.Remove(character);
            }
        }

        /// <summary>
        /// Removes by index from both lists, which relies on CharacterNames and Characters sharing
        /// order; "Mowgli" is never removed, so it stops early once only "Mowgli" is left.
        /// </summary>
        public void RemoveCharacters(int count)
        {
            // Picks random indices and retries whenever it lands on Mowgli. With count 2 and
            // [Mowgli, A, B], it always ends with only Mowgli left.
            while (count > 0 && Characters.Exists(c => c.Name != "Mowgli"))
            {
                int characterIndex = UnityEngine.Random.Range(0, Characters.Count);
                if (Characters[characterIndex].Name != "Mowgli")
                {
                    Characters.RemoveAt(characterIndex);
                    CharacterNames.RemoveAt(characterIndex);
                    count--;
                }
            }
        }

        public void AddSpell(Spell spell)
        {
            AddSpell(spell, true);
        }

        /// <summary>
        /// As with AddCharacter, passing false adds to Spells only, as when rebuilding from the
        /// loaded SpellNames.
        /// </summary>
        public void AddSpell(Spell spell, bool addToName)
        {
            // With addToName true, a spell whose name is already listed is skipped entirely. With
            // false, it is appended to Spells without any check.
            if (!addToName || !SpellNames.Contains(spell.Name))
            {
                if (addToName)
                    SpellNames.Add(spell.Name);
                Spells.Add(spell);
            }
        }

        public void RemoveSpell(Spell spell)
        {
            // Both removals run regardless of presence; List.Remove changes nothing when the item
            // is absent.
            SpellNames.Remove(spell.Name);
            Spells.Remove(spell);
        }

        public Character GetCharacter(string characterName)
        {
            // Returns the first character with exactly that name, or null when none matches.
            return Characters.Find(c => c.Name == characterName);
        }

        public void ConsumeCoins(int count)
        {
            // Needs Init to have run, since both signals are null before it. The balance changes
            // first, then listeners receive the amount.
            Consumables["Coin"] -= count;
            ConsumedPlayerCoinsSignal.Dispatch(count);
        }

        public void AddCoins(int count)
        {
            Consumables["Coin"] += count;
            AddedToPlayerCoinsSignal.Dispatch(count);
        }

        public void SetPlayerID(string id)
        {
            ID = id;
        }
    }
}
