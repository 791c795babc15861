/*
 * Loads card data as JSON and announces each result on its own signal, so listeners subscribe
 * before calling a Load method. Every Load method first reads text from JSONUtility under a key.
 * If deserializing that text fails with any exception, it reads a bundled TextAsset from Resources
 * instead and deserializes that. The fallback is not guarded, so an exception there escapes and
 * that signal is not dispatched. The service is bound cross-context through its Implements
 * attribute.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using WelraVia.JB;
using Newtonsoft.Json;

namespace WelraVia.JB.Collection
{
	[Implements(typeof(ICharacterCollectionsService), InjectionBindingScope.CROSS_CONTEXT)]
	public class CharacterCollectionsService : ICharacterCollectionsService
	{

		public CharacterCollectionsService()
		{
			// The signals are created here so listeners can be added before any load runs.
			CharacterCollectionLoadedSignal = new Signal<ICharacterCollection>();
			ActiveCharacterCollectionLoadedSignal = new Signal<IActiveCharacterCollection>();
			SpellCollectionLoadedSignal = new Signal<ISpellCollection>();
			ActiveSpellCollectionLoadedSignal = new Signal<IActiveSpellCollection>();
		}


		public Signal<ICharacterCollection> CharacterCollectionLoadedSignal{get; private set;}
		public Signal<IActiveCharacterCollection> ActiveCharacterCollectionLoadedSignal { get; private set; }
		public Signal<ISpellCollection> SpellCollectionLoadedSignal { get; private set; }
        public Signal<IActiveSpellCollection> ActiveSpellCollectionLoadedSignal { get; set; }

		public void LoadSpellCollection (string path)
		{
			String spellJSON = JSONUtility.GetJSON (Const.SpellCollection);
			ISpellCollection spellCollection;
			try
			{
				spellCollection = JsonConvert.DeserializeObject<SpellCollection> (spellJSON);
			}
			catch (System.Exception)
			{

				spellJSON = Resources.Load<TextAsset> (Const.SpellCollection).text;
				spellCollection = JsonConvert.DeserializeObject<SpellCollection> (spellJSON);
			}
			// Listeners run during this Dispatch, before the Load method returns.
			SpellCollectionLoadedSignal.Dispatch (spellCollection);
		}

		public void LoadCharacterCollection (string path)
		{
			String characterJSON = JSONUtility.GetJSON ("CharacterCollection");
			ICharacterCollection characterCollection;
			try
			{
				characterCollection = JsonConvert.DeserializeObject<CharacterCollection> (characterJSON);
			}
			catch (System.Exception)
			{

				// The fallback path here is "JB/CharacterCollection", unlike the plain
				// "CharacterCollection" key used for the first read.
				characterJSON = Resources.Load<TextAsset> ("JB/CharacterCollection").text;
				characterCollection = JsonConvert.DeserializeObject<CharacterCollection> (characterJSON);
			}
			CharacterCollectionLoadedSignal.Dispatch (characterCollection);
		}

		public void LoadActiveCharacterCollection (string path)
		{
			String characterJSON = JSONUtility.GetJSON ("ActiveCharacterCollection");
			IActiveCharacterCollection activeCharacterCollection;
			try
			{
				activeCharacterCollection = JsonConvert.DeserializeObject<ActiveCharacterCollection> (characterJSON);
			}
			catch (System.Exception)
			{

				characterJSON = Resources.Load<TextAsset> ("ActiveCharacterCollection").text;
				activeCharacterCollection = JsonConvert.DeserializeObject<ActiveCharacterCollection> (characterJSON);
			}
			ActiveCharacterCollectionLoadedSignal.Dispatch (activeCharacterCollection);
		}

		public void LoadActiveSpellCollection (string path)
		{
			String activeSpellJSON = JSONUtility.GetJSON (Const.ActiveSpellCollection);
			IActiveSpellCollection activeSpellCollection;
			try
			{
				activeSpellCollection = JsonConvert.DeserializeObject<ActiveSpellCollection> (activeSpellJSON);
			}
			catch (System.Exception)
			{

				activeSpellJSON = Resources.Load<TextAsset> (Const.ActiveSpellCollection).text;
				activeSpellCollection = JsonConvert.DeserializeObject<ActiveSpellCollection> (activeSpellJSON);
			}
			ActiveSpellCollectionLoadedSignal.Dispatch(activeSpellCollection);
		}

		/// <summary>
		/// Returns the keys whose Character has CardType exactly "Hero", compared ordinally and
		/// case-sensitively. For {"A": Hero, "B": Spell} the result is ["A"]; an empty collection
		/// gives an empty list.
		/// </summary>
		public List<string> GetAllAvailableHeroCards(ICharacterCollection characterCollection)
		{
			List<string> heroCards = new List<string>();
			foreach(var pair in characterCollection)
			{
				if (pair.Value.CardType == "Hero")
				{
					heroCards.Add(pair.Key);
				}
			}
			return heroCards;
		}
		}
}
