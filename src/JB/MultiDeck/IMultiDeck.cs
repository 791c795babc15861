using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace WelraVia.JB.MultiDeck
{
	public interface IMultiDeck
	{
		/// <summary>
		/// Deck indices are bytes, limited by the type to 0 through 255, so an int index must be
		/// cast before the call.
		/// </summary>
		List<Character> GetCharacters(byte deckIndex);
		List<Spell> GetSpells(byte deckIndex);
		void AddAlteredCharacter(string name);
		void AddAlteredSpell(string name);
		void RemoveAlteredSpell(string name);
		void RemoveAlteredCharacter(string name);
		bool IsCharacterDeckAltered();
		bool IsSpellDeckAltered();
		byte GetActiveDeck();
		byte SetActiveDeckIndex(byte deckIndex);
		void Initialize();
		List<string> GetCacheCharacters();
		List<string> GetCacheSpells();
		void UpdateDeck(byte deckIndex);
	}

	public interface IMultiDeckService
	{
		/// <summary>
		/// SaveDeck is void, so its outcome arrives here as a status and a string.
		/// </summary>
		Signal<ServiceStatus, string> serviceResponse { get; set; }
		void SaveDeck(byte deckIndex, List<string> newCharacters, List<string> newSpells);
		List<T> GetDeck<T>(byte deckIndex);
	}

	public enum ServiceStatus
	{
		SUCCESS,
		FAILURE
	}
}
