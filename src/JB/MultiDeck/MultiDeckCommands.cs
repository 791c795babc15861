/*
 * Commands that work on the deck store. InitializeDecksCommand runs its Initialize.
 * LoadDeckCommand sends one deck's character and spell models out on signals. SaveDeckCommand
 * hands the cached edits to IMultiDeckService and, once the service reports success, commits them
 * into the deck with UpdateDeck. SaveDeckCommand stays retained until the service answers.
 */
using System.Collections.Generic;
using WelraVia.JB.Arena;
using Welravia.Modules.DataSync;
using JalbeTec.Global.Utilities;
using Welravia.Modules.RT;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using strange.extensions.mediation.impl;
using WelraVia.JB.Collection;
using WelraVia.JB.Deck;
using UnityEngine.SceneManagement;

namespace WelraVia.JB.MultiDeck
{
	public class InitializeDecksCommand:Command
	{
		[Inject]
		public IMultiDeck multiDeck{ get; set;}

		public override void Execute ()
		{
			Retain ();
			multiDeck.Initialize ();
			Release ();
		}
	}

	public class LoadDeckCommand:Command
	{
		[Inject]
		public IMultiDeck multiDeck{get;set;}

		[Inject]
		public IPlayer player{get;set;}

		[Inject]
		public GetCharDeckSignal getCharDeckSignal{get;set;}

		[Inject]
		public GetSpellDeckSignal getSpellDeckSignal{get;set;}

		/// <summary>
		/// Filled with the byte carried by the signal that triggered the command: the index of the
		/// deck to load.
		/// </summary>
		[Inject]
		public byte deckIndex{ get; set;}

		public override void Execute ()
		{
			Retain ();
			List<Character> characters = multiDeck.GetCharacters (deckIndex);
			List<Spell> spells = multiDeck.GetSpells (deckIndex);
            // A null list means the index was never loaded; the other list is still sent if
            // present.
            if (characters != null)
            {
                getCharDeckSignal.Dispatch(characters);
            }

            if (spells != null)
            {
                getSpellDeckSignal.Dispatch(spells);
            }
            else
            {
                Debug.LogError("Robin: multi deck is empty");
            }
            Release ();
		}
	}

	public class LoadMultiDecksCommand:Command
	{
		[Inject]
		public IMultiDeck multiDeck{get;set;}

		[Inject]
		public IPlayer player{get;set;}

		public override void Execute ()
		{
			
		}
	}

	public class SaveDeckCommand:Command
	{
		[Inject]
		public IMultiDeck multiDeck{ get; set;}

		[Inject]
		public IMultiDeckService multiDeckService{ get; set;}

		[Inject]
		public byte deckIndex{ get; set;}

		public override void Execute ()
		{
			Retain ();
			// The listener is added before SaveDeck is called so a response raised during that
			// call is not missed, and Retain keeps the command alive until OnServiceResponse calls
			// Release.
			multiDeckService.serviceResponse.AddListener (OnServiceResponse);
			if (Application.platform == RuntimePlatform.WindowsEditor)
			{
				Debug.Log ("Hurray i am in deckindex = " + deckIndex);
			}
			List<string> characters = multiDeck.GetCacheCharacters ();
			List<string> spells = multiDeck.GetCacheSpells ();
			if (characters != null && spells !=null) 
			{
				multiDeckService.SaveDeck (deckIndex, characters, spells);
			}
		}

		/// <summary>
		/// On success, UpdateDeck copies the cache into the deck and clears it; on failure the
		/// cache is left as it was. Either way the listener is removed and the command released.
		/// </summary>
		private void OnServiceResponse(ServiceStatus serviceStatus, string message)
		{
			switch (serviceStatus) 
			{
			case ServiceStatus.SUCCESS:
				InGameSave ();
				break;
			case ServiceStatus.FAILURE:
				break;
			}
			multiDeckService.serviceResponse.RemoveListener (OnServiceResponse);
			Release ();
		}

		private void InGameSave()
		{
			multiDeck.UpdateDeck (deckIndex);
		}
	}
}
