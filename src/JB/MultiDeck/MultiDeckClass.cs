/*
 * Keeps the player's numbered decks, each a list of character names and a list of spell names
 * stored as a pair of encrypted JSON files under the persistent data folder. Initialize loads
 * every pair, seeding the folder from Resources or with one empty deck when needed. For each deck
 * index it keeps both the stored names and the character and spell models they resolve to. Edits
 * collect in two shared cache lists through the AddAltered and RemoveAltered methods; the
 * IsAltered checks compare that cache with the active deck, and UpdateDeck copies it into a deck
 * and clears it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WelraVia.JB.Collection;
using WelraVia.JB.Deck;
using JalbeTec.Global.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace WelraVia.JB.MultiDeck
{
	public class MultiDeckClass : IMultiDeck
	{
		[Inject]
		public ICharacterCollection CharacterCollection{get;set;}

		[Inject]
		public ISpellCollection SpellCollection{ get; set;}

        /// <summary>
        /// Resolved models per deck index, rebuilt from the name lists; names the collections do
        /// not resolve are absent here.
        /// </summary>
        Dictionary<byte, List<Character>> characterCardData;
        Dictionary<byte, List<Spell>> spellCardsData;

		/// <summary>
		/// Stored names per deck index, as read from disk or last set by UpdateDeck; the lists are
		/// refilled in place rather than replaced.
		/// </summary>
		Dictionary<byte, List<string>> characterStringDic;
		Dictionary<byte, List<string>> spellStringDic;

		/// <summary>
		/// Pending edits for one deck at a time, shared by all indices; UpdateDeck empties them.
		/// </summary>
		List <string> cacheCharDeck;
		List <string> cacheSpellDeck;

		string path;
		string persistencePath;
		byte activeDeckIndex;
		int typeCount;

		public void Initialize()
		{
			characterStringDic = new Dictionary<byte, List<string>>();
			spellStringDic = new Dictionary<byte, List<string>>();
            
			characterCardData = new Dictionary<byte, List<Character>>();
			spellCardsData = new Dictionary<byte, List<Spell>>();

			cacheCharDeck = new List<string>();
			cacheSpellDeck = new List<string>();


			path = "Decks";
			persistencePath = Application.persistentDataPath;
			// Files per deck, one for characters and one for spells; CreateEmptyFiles divides it
			// by 2, so 2 yields one empty deck.
			typeCount=2;
			ReadAllDecks();
		}

		public List<string> GetCacheCharacters()
		{
			return this.cacheCharDeck;
		}

		public List<string> GetCacheSpells()
		{
			return this.cacheSpellDeck;
		}

		public void UpdateDeck (byte deckIndex)
		{
			// Throws KeyNotFoundException for an index Initialize did not load. The stored name
			// lists are cleared and refilled in place, so they remain the same objects held by
			// characterStringDic and spellStringDic.
			List<string> stringCharList = this.characterStringDic [deckIndex];
			List<string> stringSpellList = this.spellStringDic [deckIndex];

			stringCharList.Clear ();
			stringSpellList.Clear ();

			int len = this.cacheCharDeck.Count;
			for (int i = 0; i < len; i++) 
			{
				stringCharList.Add(this.cacheCharDeck [i]);
			}

			len=cacheSpellDeck.Count;
			for (int j = 0; j < len; j++) 
			{
				stringSpellList.Add (this.cacheSpellDeck [j]);
			}

			// The old model lists are emptied before being replaced, so a caller still holding a
			// list from GetCharacters or GetSpells sees it empty rather than outdated.
			this.characterCardData [deckIndex].Clear ();
			this.spellCardsData [deckIndex].Clear ();
			this.characterCardData [deckIndex] = ConvertToCardModel (stringCharList);
			this.spellCardsData [deckIndex] = ConvertToSpellModel (stringSpellList);
			// The lists returned by GetCacheCharacters and GetCacheSpells are these same objects,
			// so they are empty from here on too.
			this.cacheSpellDeck.Clear ();
			this.cacheCharDeck.Clear ();
		}
			
		/// <summary>
		/// Compares the cache with the active deck's stored names as sets, checking each item of
		/// the longer list against the shorter. With stored {A, B, C} and cache {A, B}, C is
		/// missing from the cache and the result is true; the same names in any order give false.
		/// An empty cache against a non-empty deck counts as altered.
		/// </summary>
		public bool IsCharacterDeckAltered()
		{
			List<string> stringCharList = this.characterStringDic [activeDeckIndex];

			if (this.cacheCharDeck.Count >= stringCharList.Count) 
			{
				int dataCount = this.cacheCharDeck.Count;
				for (int i = 0; i < dataCount; i++) 
				{
					if (stringCharList.Contains (this.cacheCharDeck [i]))
						continue;
					else
						return true;

				}
			}
			else if(this.cacheCharDeck.Count < stringCharList.Count)
			{
				int count = stringCharList.Count;
				for (int i = 0; i < count; i++) 
				{
					if (this.cacheCharDeck.Contains(stringCharList[i]))
						continue;
					else
						return true;

				}
			}
			return false;
		}

		/// <summary>
		/// Same comparison as IsCharacterDeckAltered, applied to spell names.
		/// </summary>
		public bool IsSpellDeckAltered()
		{
			List<string> stringSpellList = this.spellStringDic [activeDeckIndex];

			if (this.cacheSpellDeck.Count >= stringSpellList.Count) 
			{
				int dataCount = this.cacheSpellDeck.Count;
				for (int i = 0; i < dataCount; i++) 
				{
					if (stringSpellList.Contains (this.cacheSpellDeck [i]))
						continue;
					else
						return true;

				}
			}
			else if(this.cacheSpellDeck.Count < stringSpellList.Count)
			{
				int count = stringSpellList.Count;
				for (int i = 0; i < count; i++) 
				{
					if (this.cacheSpellDeck.Contains(stringSpellList[i]))
						continue;
					else
						return true;

				}
			}
			return false;
		}
		public byte GetActiveDeck()
		{
			return this.activeDeckIndex;
		}

		/// <summary>
		/// Stores the index with no range check, and returns it so callers can dispatch it
		/// directly.
		/// </summary>
		public byte SetActiveDeckIndex(byte deckIndex)
		{
			this.activeDeckIndex = deckIndex;
			return this.activeDeckIndex;
		}

		/// <summary>
		/// Returns the live model list, or null for an index that was never loaded.
		/// </summary>
		public List<Character> GetCharacters(byte deckIndex)
		{
			if (this.characterCardData.ContainsKey (deckIndex)) 
			{
                return this.characterCardData[deckIndex];
			}
            return null;
		}

        public List<Spell> GetSpells(byte deckIndex)
		{
            if (this.spellCardsData.ContainsKey(deckIndex))
            {
                return this.spellCardsData[deckIndex];
            }
			return null;
		}

		/// <summary>
		/// A name already cached is ignored, so the cache holds no duplicates.
		/// </summary>
		public void AddAlteredCharacter(string name)
		{
			if(!cacheCharDeck.Contains(name))
			{
				cacheCharDeck.Add (name);
			}
		}

		public void AddAlteredSpell(string name)
		{
			if(!cacheSpellDeck.Contains(name))
			{
				cacheSpellDeck.Add (name);
			}
		}

		public void RemoveAlteredCharacter(string name)
		{
			if(cacheCharDeck.Contains(name))
			{
				cacheCharDeck.Remove (name);
			}
		}

		public void RemoveAlteredSpell(string name)
		{
			if(cacheSpellDeck.Contains(name))
			{
				cacheSpellDeck.Remove (name);
			}
		}

		/// <summary>
		/// A missing folder, or one with no JSON files, leads to seeding from Resources before the
		/// file list is taken again.
		/// </summary>
		private void ReadAllDecks()
		{
			
			string fullPath = GlobalUtilities.CombinePath (persistencePath, path);
			string[] content;
			if (Directory.Exists (fullPath)) 
			{
				content = Directory.GetFiles (fullPath, "*.json");
			}
			else
			{
				Directory.CreateDirectory (fullPath);
				ReadDecksFromResources ();
				content = Directory.GetFiles (fullPath, "*.json");
			}
			// GetFiles gives the file system's order (newest first on some); pairs need name order.
			Array.Sort (content, StringComparer.Ordinal);

			// Sorted files are paired in order: the first of each pair is read as the character
			// file and the second as the spell file, and the deck index is the pair's position. An
			// odd count drops the last file; for example, 5 files give decks 0 and 1.
			int len = content.Length;
			if (len == 0) 
			{
				ReadDecksFromResources ();
				content = Directory.GetFiles (fullPath, "*.json");
				Array.Sort (content, StringComparer.Ordinal);
				len = content.Length;

				for (int i = 0; i < len/2; i++) 
				{
                    SupplyData (content[i * 2], content [i * 2 + 1], (byte)i);
				}
			}
			else
			{
				for (int i = 0; i < len/2; i++) 
				{
                    SupplyData (content[i * 2], content [i * 2 + 1], (byte)i);
				}
			}

		}

        /// <summary>
        /// Resolves each name through CharacterCollection and drops names that return null, so the
        /// result can be shorter than the input.
        /// </summary>
        private List<Character> ConvertToCardModel(List<string> cards)
        {
            int len = cards.Count;
            List<Character> characterCards = new List<Character>();
            for (int i = 0; i < len; i++)
            {
                var card = this.CharacterCollection.GetCharacter(cards[i]);
                if (card != null)
                {
                    characterCards.Add(card);
                }
            }
           return characterCards;
        }

        private List<Spell> ConvertToSpellModel(List<string> spells)
        {
            int len = spells.Count;
            var spellCards = new List<Spell>();
            for (int i = 0; i < len; i++)
            {
                var card = this.SpellCollection.GetSpell(spells[i]);
                if (card != null)
                {
                    spellCards.Add(card);
                }
            }
            return spellCards;
        }

		private void ReadDecksFromResources()
		{
			// With no resources found it falls back to CreateEmptyFiles; otherwise each resource
			// is written encrypted under its key plus .json, so the key decides where the file
			// sorts in ReadAllDecks.
			Dictionary<string, string> resources = GlobalUtilities.ReadFilesFromResources("Decks/");
			if (resources == null) 
			{
				CreateEmptyFiles (typeCount);
				return;

			}
			string resourcePath = GlobalUtilities.CombinePath (persistencePath, "Decks");

			string combinedFilePath = string.Empty;
			string destinationFilepath = string.Empty;
			foreach (KeyValuePair<string, string> content in resources) 
			{
				combinedFilePath = GlobalUtilities.StringBuilder (content.Key, ".json");
				destinationFilepath = GlobalUtilities.CombinePath (resourcePath, combinedFilePath);

				string encryptedData = AES.Encrypt (content.Value, "<AES_PASSCODE>");
				GlobalUtilities.CreateAndWriteFile (destinationFilepath, encryptedData);
			}
		}

		/// <summary>
		/// Writes files named i_j.json, for example 0_0.json and 0_1.json when noOfFiles is 2, each
		/// holding an encrypted empty JSON array that SupplyData reads back as an empty list.
		/// </summary>
		private void CreateEmptyFiles(int noOfFiles)
		{
			for (int i = 0; i < noOfFiles/2; i++) 
			{
				for (int j = 0; j < 2; j++) 
				{
					StringBuilder combinedFilePath = GlobalUtilities.StringBuilder (i.ToString ());
					combinedFilePath.Append ("_").Append (j.ToString ()).Append(".json");
					string savePath = GlobalUtilities.CombinePath (persistencePath, path);
					FileIO.CreateAndWrite (savePath, combinedFilePath.ToString (), AES.Encrypt("[]", "<AES_PASSCODE>"));
				}
			}
		}

		/// <summary>
		/// Adds both the name lists and their resolved models under deckIndex; Dictionary.Add
		/// throws if that index was already supplied.
		/// </summary>
		private void SupplyData(string character, string spell, byte deckIndex)
		{
			string charData = string.Empty;
			string spellData = string.Empty;

			charData = FileIO.ReadFileAsString (character);
			spellData = FileIO.ReadFileAsString (spell);

			string charJson = AES.Decrypt (charData, "<AES_PASSCODE>");
			string spellJson = AES.Decrypt (spellData, "<AES_PASSCODE>");

			// A file that does not decrypt (AES gives "") reads as an empty list.
			List<string> charNames = FileIO.DeserializeWithString<List<string>> (charJson) ?? new List<string> ();
			List<string> spellNames = FileIO.DeserializeWithString<List<string>> (spellJson) ?? new List<string> ();
				characterStringDic.Add (deckIndex, charNames);
			spellStringDic.Add (deckIndex, spellNames);

			characterCardData.Add (deckIndex, ConvertToCardModel (charNames));
			spellCardsData.Add (deckIndex, ConvertToSpellModel (spellNames));
		}
	}
}
