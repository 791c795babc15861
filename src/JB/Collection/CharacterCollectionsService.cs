using UnityEngine;
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using WelraVia.JB;
using Newtonsoft.Json;

namespace WelraVia.JB.Collection
{
	/// <summary>
	/// One instance is shared across all Strange contexts.
	/// </summary>
	[Implements(typeof(ICharacterCollectionsService), InjectionBindingScope.CROSS_CONTEXT)]
	public class CharacterCollectionsService : ICharacterCollectionsService
	{

		public CharacterCollectionsService()
		{
			CharacterCollectionLoadedSignal = new Signal<ICharacterCollection>();
			ActiveCharacterCollectionLoadedSignal = new Signal<IActiveCharacterCollection>();
			SpellCollectionLoadedSignal = new Signal<ISpellCollection>();
			ActiveSpellCollectionLoadedSignal = new Signal<IActiveSpellCollection>();
		}


		public Signal<ICharacterCollection> CharacterCollectionLoadedSignal{get; private set;}
		public Signal<IActiveCharacterCollection> ActiveCharacterCollectionLoadedSignal { get; private set; }
		public Signal<ISpellCollection> SpellCollectionLoadedSignal { get; private set; }
        public Signal<IActiveSpellCollection> ActiveSpellCollectionLoadedSignal { get; set; }

		/// <summary>
		/// Tries the JSON from JSONUtility first and falls back to the bundled resource if
		/// deserializing throws. The path argument is not read.
		/// </summary>
		public void LoadSpellCollection (string path)
		{
			String spellJSON = JSONUtility.GetJSON (Const.SpellCollection);
			ISpellCollection SpellCollection;
			try
			{
				SpellCollection = JsonConvert.DeserializeObject<SpellCollection> (spellJSON);
			}
			catch (System.Exception)
			{

				// The fallback is not guarded; a missing resource or bad JSON here throws to the
				// caller and no signal is sent.
				spellJSON = Resources.Load<TextAsset> (Const.SpellCollection).text;
				SpellCollection = JsonConvert.DeserializeObject<SpellCollection> (spellJSON);
			}
			// Listeners get the result synchronously, so they must subscribe before this call.
			SpellCollectionLoadedSignal.Dispatch (SpellCollection);
		}

		/// <summary>
		/// Same two-step load as spells. The bundled fallback lives under "JB/", unlike the key
		/// passed to JSONUtility.
		/// </summary>
		public void LoadCharacterCollection (string path)
		{
			String CharacterJSON = JSONUtility.GetJSON ("CharacterCollection");
			ICharacterCollection CharacterCollection;
			try
			{
				CharacterCollection = JsonConvert.DeserializeObject<CharacterCollection> (CharacterJSON);
			}
			catch (System.Exception)
			{

				CharacterJSON = Resources.Load<TextAsset> ("JB/CharacterCollection").text;
				CharacterCollection = JsonConvert.DeserializeObject<CharacterCollection> (CharacterJSON);
			}
			CharacterCollectionLoadedSignal.Dispatch (CharacterCollection);
		}

		/// <summary>
		/// Same two-step load. Here the fallback resource name equals the JSONUtility key, without
		/// a "JB/" folder.
		/// </summary>
		public void LoadActiveCharacterCollection (string path)
		{
			String characterJSON = JSONUtility.GetJSON ("ActiveCharacterCollection");
			IActiveCharacterCollection ActiveCharacterCollection;
			try
			{
				ActiveCharacterCollection = JsonConvert.DeserializeObject<ActiveCharacterCollection> (characterJSON);
			}
			catch (System.Exception)
			{

				characterJSON = Resources.Load<TextAsset> ("ActiveCharacterCollection").text;
				ActiveCharacterCollection = JsonConvert.DeserializeObject<ActiveCharacterCollection> (characterJSON);
			}
			ActiveCharacterCollectionLoadedSignal.Dispatch (ActiveCharacterCollection);
		}

		/// <summary>
		/// Same two-step load for the active spell set, using Const.ActiveSpellCollection for both
		/// sources.
		/// </summary>
		public void LoadActiveSpellCollection (string path)
		{
			String activeSpellJSON = JSONUtility.GetJSON (Const.ActiveSpellCollection);
			IActiveSpellCollection SpellCollection;
			try
			{
				SpellCollection = JsonConvert.DeserializeObject<ActiveSpellCollection> (activeSpellJSON);
			}
			catch (System.Exception)
			{

				activeSpellJSON = Resources.Load<TextAsset> (Const.ActiveSpellCollection).text;
				SpellCollection = JsonConvert.DeserializeObject<ActiveSpellCollection> (activeSpellJSON);
			}
			ActiveSpellCollectionLoadedSignal.Dispatch(SpellCollection);
		}

		/// <summary>
		/// Returns the keys of characters whose CardType is exactly "Hero", compared
		/// case-sensitively, in dictionary order. An empty collection gives an empty list.
		/// </summary>
		public List<string> GetAllAvailableHeroCards(ICharacterCollection CharacterCollection)
		{
			List<string> tempList = new List<string>();
			foreach(var keyValPair in CharacterCollection)
			{
				Character tempChar = keyValPair.Value;
				if (tempChar.CardType == "Hero")
				{
					tempList.Add(keyValPair.Key);
				}
			}
			return tempList;
		}
		}
}
