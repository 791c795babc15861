/*
 * Represents an opponent whose character and spell names and consumable counts are serialized,
 * while the Character and Spell lists and consumable reservations are not. Consumables can be
 * reserved per character: AddToCachedConsumables subtracts a requirement's count and records it,
 * ResetCachedConsumables refunds it, and ClearCachedConsumables drops every record without
 * refunding. The add and remove methods keep CharacterNames in step with Characters, except
 * AddCharacter with addToName false, which adds only the Character. UpdateTo takes on another
 * opponent's roster and difficulty.
 */
using System.Collections.Generic;
using WelraVia.JB.Episodes;
using Newtonsoft.Json;

namespace WelraVia.JB
{
    public class Opponent : IOpponent, IPersistable
    {
        public Opponent(List<string> characterNames, Dictionary<string, int> consumables)
        {
            // The unserialized Characters and Spells lists and the reservation map start empty
            // rather than null.
            Characters = new List<Character>();
            Spells = new List<Spell>();
            CharacterNames = characterNames;
            Consumables = consumables;
            CachedConsumables = new Dictionary<string, Requirement>();

        }

        [JsonIgnore]
        public List<Character> Characters { get; set; }
        [JsonIgnore]
        public List<Spell> Spells { get; set; }

        public int DifficultyLevel {get;set;}

        public List<string> SpellNames { get;set;}

        public List<string> CharacterNames { get; set; }

        public IDictionary<string, int> Consumables { get; private set; }

        public System.DateTime LastActivity { get;set;} 

        [JsonIgnore]
        public IDictionary<string, Requirement> CachedConsumables { get; private set; }

        /// <summary>
        /// Example: with 5 of an item, reserving a requirement of 2 leaves 3, and a reset brings it
        /// back to 5. Reserving twice for one character subtracts both counts but keeps only the
        /// second record, so a reset refunds only that record's count.
        /// </summary>
        public void AddToCachedConsumables(string character, Requirement requirement)
        {
            CachedConsumables[character] = requirement;
            Consumables[requirement.Name] -= requirement.Count;
        }

        /// <summary>
        /// Refunds the reserved count and drops the entry, so a second call does nothing.
        /// </summary>
        public void ResetCachedConsumables(string character)
        {
            Requirement requirement;
            if (CachedConsumables.TryGetValue(character, out requirement))
            {
                Consumables[requirement.Name] += requirement.Count;
                CachedConsumables.Remove(character);
            }
        }

        /// <summary>
        /// Removes the records without refunding them, so the reserved counts stay subtracted from
        /// Consumables.
        /// </summary>
        public void ClearCachedConsumables()
        {
            CachedConsumables.Clear();
        }

        public void AddCharacter(Character character)
        {
            AddCharacter(character, true);
        }

        public void AddCharacter(Character character, bool addToName)
        {
            if (addToName)
            {
                CharacterNames.Add(character.Name);
            }
            Characters.Add(character);
        }

        /// <summary>
        /// Removes the first matching name and the given instance; either list is left unchanged if
        /// it has no match.
        /// </summary>
        public void RemoveCharacter(Character character)
        {
            CharacterNames.Remove(character.Name);
            Characters.Remove(character);
        }

        /// <summary>
        /// Removes the first count entries from both lists. List.RemoveRange throws
        /// ArgumentException if either list holds fewer than count entries.
        /// </summary>
        public void RemoveCharacters(int count)
        {
            CharacterNames.RemoveRange(0, count);
            Characters.RemoveRange(0, count);
        }

        /// <summary>
        /// Assigns the other opponent's list references, so both opponents share the same lists
        /// afterwards. Consumables, the reservations and LastActivity are not taken over.
        /// </summary>
        public void UpdateTo(IOpponent opponent)
        {
            Characters = opponent.Characters;
            Spells = opponent.Spells;
            DifficultyLevel = opponent.DifficultyLevel;
            CharacterNames = opponent.CharacterNames;
            SpellNames = opponent.SpellNames;

        }
    }
}
