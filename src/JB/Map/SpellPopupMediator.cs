/*
 * Drives the spell popup shown before a story game. Registration clears the player's spells and
 * spell names, shows tutorial hints while the configuration still counts tutorial steps, and
 * listens for the signal that fills the character rows. Those rows are built from the player's
 * characters and the episode's opponents. Play starts loading the active area's game scene
 * asynchronously, and a coroutine keeps the loading panel up while the load runs.
 */
using WelraVia.JB.Episodes;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelraVia.Atlas;
using WelraVia.JB.MultiDeck;
using WelraVia.JB.Collection;

namespace WelraVia.JB.Map
{
    [Mediates(typeof(SpellPopupView))]
    public class SpellPopupMediator : Mediator
    {
        [Inject]
        public SpellPopupView SpellPopupView { get; set; }

        [Inject]
        public LoadActiveGameSignal LoadActiveGameSignal { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public IEpisode Episode { get; set; }

        [Inject]
        public IConfiguration Configuration { get; set; }
		

		[Inject]
		public Welravia.Analytics.SendAnalyticsSignal SendAnalyticsSignal {get;set;}

		[Inject]
		public SetCharactersOnSpellPopupSignal SetCharactersOnSpellPopupSignal {get;set;}

		[Inject]
		public TutorialData TutorialData {get;set;}

		[Inject]
		public IActiveSpellCollection ActiveSpellCollection { get; set; }

		[Inject]
		public ISpellCollection SpellCollection {get;set;}

		/// <summary>
		/// True while ProcessOperation is waiting on a scene load.
		/// </summary>
		public bool InProgress { get; set; }

		public override void OnRemove()
		{
			SpellPopupView.PlayClickedSignal.RemoveListener (OnPlayClick);
			SpellPopupView.CancelClickedSignal.RemoveListener (OnCancelClick);
			SetCharactersOnSpellPopupSignal.RemoveListener (SetCharacterCollectionOnPopup);
		}

        public override void OnRegister()
        {

			// Cleared on every registration, so spell choices start empty each time the popup's
			// mediator is created.
			Player.SpellNames.Clear ();
			Player.Spells.Clear ();

			SpellPopupView.Initialize ();

			SpellPopupView.PlayClickedSignal.AddListener (OnPlayClick);
			SpellPopupView.CancelClickedSignal.AddListener (OnCancelClick);
			CheckForTutorialCompletion ();
			SetCharactersOnSpellPopupSignal.AddListener (SetCharacterCollectionOnPopup);
                
		}

		private void CheckForTutorialCompletion()
		{
			// Each registration while steps remain shows the hints and uses up one step; a count
			// of 2 shows them on the next two registrations only.
			if (Configuration.TutorialStepsLeft > 0) {
				for(int i=0; i<SpellPopupView.GameObjectsToShowInTutorial.Length; i++)
				{
					SpellPopupView.GameObjectsToShowInTutorial [i].SetActive (true);
				}
				Configuration.TutorialStepsLeft -= 1;
			}
		}

		private void OnCancelClick()
		{
			SpellPopupView.gameObject.SetActive (false);
			Object.Instantiate (Resources.Load ("AudioPrefabs/CloseClick"));

		}

		/// <summary>
		/// Earlier images are only hidden, not destroyed, and stay in the lists; each call then
		/// instantiates a new image from the template per character.
		/// </summary>
		private void SetCharacterCollectionOnPopup()
		{
			foreach(Image image in SpellPopupView.PlayerCharacterImages)
			{
				image.gameObject.SetActive (false);
			}

			foreach(Image image in SpellPopupView.OpponentCharacterImages)
			{
				image.gameObject.SetActive (false);
			}


			foreach (Character item in Player.Characters) 
			{
				Image box = Object.Instantiate<Image> (SpellPopupView.PlayerCharacter);
				// Sprites are looked up by character name in the Shop atlas.
				box.sprite 				= AtlasManager.GetInstance ().GetSprite ("Shop", item.Name);
				// Passing false to SetParent keeps the template's local layout instead of its
				// world position.
				box.transform.SetParent (SpellPopupView.PlayerCharacterContainerTranform, false);
				SpellPopupView.PlayerCharacterImages.Add (box);
				box.gameObject.SetActive (true);

			}

			foreach (Character item in Episode.OpponentCharacters) 
			{
				Image box = Object.Instantiate<Image> (SpellPopupView.OpponentCharacter);
				box.sprite 				= AtlasManager.GetInstance ().GetSprite ("Shop", item.Name);
				box.transform.SetParent (SpellPopupView.OpponentCharacterContainerTranform, false);
				SpellPopupView.OpponentCharacterImages.Add(box);
				box.gameObject.SetActive (true);
			}

		}

		/// <summary>
		/// Starts the load of the active area's game scene and hands the operation to the
		/// coroutine, then hides the popup, plays the click sound and sends a story-game-started
		/// analytics event.
		/// </summary>
		private void OnPlayClick()
		{
            AsyncOperation operation = Application.LoadLevelAsync (Configuration.ActiveArea.GameName);
            StartCoroutine(ProcessOperation(operation));
            SpellPopupView.gameObject.SetActive(false);
			Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
			SendAnalyticsSignal.Dispatch (new Welravia.Analytics.Models.EventHit("Game ", "Story Game Started","GameEvent",1));
		}

        //proccess async oeration 
        IEnumerator ProcessOperation(AsyncOperation asyncOperation)
        {
            InProgress = true;
            SpellPopupView.LoadingPanel.SetActive(true);
            // Waits one frame per loop until the load reports at least 0.98 progress.
            while (asyncOperation.progress < 0.98f)
            {
                yield return null;
            }
            InProgress = false;
            SpellPopupView.LoadingPanel.SetActive(false);
        }
    }
}
