/*
 * Runs the map scene. On registration it wires view signals and global signals to handlers, and
 * OnRemove detaches the same set. When HighlightAreaSignal fires, it restyles every area and
 * scrolls to the chosen one. It also opens and closes the empty-deck popup and leaves for the main
 * menu or the Deck scene. Registration records the active area's map as the last scene and
 * advances the map tutorial, whose progress lives in the shared TutorialData so it carries between
 * visits. Update polls Escape each frame, and a press closes open dialogs before it ever leaves
 * the scene.
 */
using WelraVia.JB.MatchMaking;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace WelraVia.JB.Map
{
    [Mediates(typeof(MapView))]
    public class MapMediator : Mediator
    {
        /// <summary>
        /// Alpha values that HighlightArea gives the focused area, the other visible areas and the
        /// hidden areas.
        /// </summary>
        public const float FULL_ALPHA = 1;
        public const float LOW_ALPHA = 0.75f;
        public const float NILL_ALPHA = 0.0f;

        [Inject]
        public MapView MapView { get; set; }

        [Inject]
        public HighlightAreaSignal HighlightAreaSignal { get; set; }

        [Inject]
        public ShowDeckEmptyPopupSignal ShowDeckEmptyPopupSignal { get; set; }

        [Inject]
        public IConfiguration Configuration { get; set; }

		[Inject]
		public TutorialData TutorialData { get; set; }

		[Inject]
		public SceneConfiguration SceneConfiguration {get;set;}

		[Inject]
		public Welravia.Analytics.SendAnalyticsSignal SendAnalyticsSignal {get;set;}

		/// <summary>
		/// Transform of the area last passed to FocusArea; every focus overwrites it.
		/// </summary>
		public RectTransform RectTransform;
		/// <summary>
		/// Cleared and rebuilt on each HighlightArea call, so it never keeps areas from an earlier
		/// highlight.
		/// </summary>
		List<RectTransform> visibleAreaTransforms = new List<RectTransform>();

        public override void OnRegister()
        {
            // Initialize creates the view's signals, so it must run before the AddListener calls
            // below or they would reach signals that do not exist yet.
            MapView.Initialize();

            MapView.BackSignal.AddListener(OnBackClick);
            ShowDeckEmptyPopupSignal.AddListener(ShowDeckEmptyPopup);
			MapView.ToggleEpisodeListSignal.AddListener(ToggleEpisodeList);

            MapView.DeckEmptyPopupCloseClickSignal.AddListener(OnDeckEmptyPopupCloseClick);
			MapView.DeckEmptyPopupDeckClickSignal.AddListener(OnDeckEmptyPopupDeckClick);
            HighlightAreaSignal.AddListener(HighlightArea);

			// Records this map as the last scene, taking the map name from the active area in
			// configuration.
			SceneConfiguration.LastSceneName = Configuration.ActiveArea.MapName;
			CheckForTutorial ();
        }



		/// <summary>
		/// Escape is polled only on Android, where the back button reports as Escape, and in the
		/// Windows editor.
		/// </summary>
		public void Update()
		{
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
			{
				if (Input.GetKeyDown (KeyCode.Escape))
				{
					// One press closes every active dialog at once; only when none was open does
					// it leave for the main menu.
					bool noDialogClosed = true;
					foreach (GameObject dialog in MapView.MapDialogsPopups)
					{
						if (dialog.activeInHierarchy)
						{
							dialog.SetActive (false);
							noDialogClosed = false;
						}
					}

					if (noDialogClosed)
					{
						// The loading panel is turned on before the asynchronous load starts, so
						// it covers the scene while MainMenu loads.
						MapView.loadingPanel.SetActive (true);
						Application.LoadLevelAsync ("MainMenu");
					}
				}
			}
		}

		/// <summary>
		/// Flips the animator's Toggle bool, so each click opens or closes the episode list
		/// depending on its current state.
		/// </summary>
		private void ToggleEpisodeList ()
		{
			
			if (MapView.EpisodeListAnimator.GetBool ("Toggle")) {
				MapView.EpisodeListAnimator.SetBool ("Toggle", false);
			} else {
				MapView.EpisodeListAnimator.SetBool ("Toggle", true);

			}
		}

		private void CheckForShopFlow()
		{
		}

		private void SpellFlow1()
		{
			for(int i=0; i<MapView.SpellTutorialStep.Length; i++)
			{
				MapView.SpellTutorialStep[i].SetActive(true);
			}

			TutorialData.SpellSelectionAndDeployMent.IsCompleted = true;

		


		}

		/// <summary>
		/// Runs on each registration. A completed map tutorial exits early. Otherwise the stored
		/// MapTutorialStep picks the step: step 0 runs TutorialStep0, steps 1 and 2 both run
		/// TutorialStep2, and any other value does nothing.
		/// </summary>
		private void CheckForTutorial()
        {

			CheckForShopFlow ();

			if(TutorialData.MainMenu_Map_GamePlay.IsCompleted)
			{
				if(TutorialData.SpellSelectionAndDeployMent.IsCompleted)
				{
					DisableTutorial();
				}

				return;
			}

            switch (TutorialData.MainMenu_Map_GamePlay.MapTutorialStep)
            {
                case 0:
                    TutorialStep0();
                    break;

				case 1:
					TutorialStep2();
					break;

				case 2:
					TutorialStep2();
					break;
            }


        }

        


        private void DisableTutorial()
        {
            
        }

        /// <summary>
        /// Advances the stored step first, so the next visit takes the next case. It then hides
        /// every interactable object and shows the step 0 group. Example: with
        /// NumberOfStepsRemaining at 2, this leaves 1 and step 1; the next visit runs
        /// TutorialStep2, which leaves 0 and marks the tutorial completed.
        /// </summary>
        private void TutorialStep0()
        {
			

			TutorialData.MainMenu_Map_GamePlay.MapTutorialStep += 1;

			for (int i = 0; i < MapView.AllInteractibleGameObjects.Length; i++) 
			{
				MapView.AllInteractibleGameObjects[i].SetActive(false);
			}
            
			foreach (GameObject gameObjectToActive in MapView.TutorialStep0)
            {
				
                gameObjectToActive.SetActive(true);

            }

			// The counter drops before the check, so a stored value of 1 completes the tutorial on
			// this call.
			if (--TutorialData.MainMenu_Map_GamePlay.NumberOfStepsRemaining <= 0) {
				TutorialData.MainMenu_Map_GamePlay.IsCompleted = true;
			}

        }


		private void TutorialStep1()
		{

			foreach (GameObject item in MapView.TutorialStep0) {
				item.SetActive (false);

			}

			if (--TutorialData.MainMenu_Map_GamePlay.NumberOfStepsRemaining <= 0) {
				TutorialData.MainMenu_Map_GamePlay.IsCompleted = true;
			}

			TutorialData.MainMenu_Map_GamePlay.MapTutorialStep = TutorialData.MainMenu_Map_GamePlay.MapTutorialStep + 1;
			TutorialData.MainMenu_Map_GamePlay.IsCompleted = true;

		}

		/// <summary>
		/// Same bookkeeping as TutorialStep0, but it hides the step 0 group instead of showing it,
		/// along with every interactable object.
		/// </summary>
		private void TutorialStep2()
		{

			TutorialData.MainMenu_Map_GamePlay.MapTutorialStep += 1;

			for (int i = 0; i < MapView.AllInteractibleGameObjects.Length; i++) 
			{
				MapView.AllInteractibleGameObjects[i].SetActive(false);
			}

			foreach (GameObject gameObjectToActive in MapView.TutorialStep0)
			{

				gameObjectToActive.SetActive(false);

			}

			if (--TutorialData.MainMenu_Map_GamePlay.NumberOfStepsRemaining <= 0) {
				TutorialData.MainMenu_Map_GamePlay.IsCompleted = true;
			}

		}

        /// <summary>
        /// Loads the Deck scene synchronously, without the loading panel that the back path shows.
        /// </summary>
        private void OnDeckEmptyPopupDeckClick()
        {
            Application.LoadLevel("Deck");
        }
        /// <summary>
        /// Detaches each listener added in OnRegister, so no handler runs after the mediator is
        /// removed.
        /// </summary>
        public override void OnRemove()
        {
			MapView.ToggleEpisodeListSignal.RemoveListener (ToggleEpisodeList);
            MapView.BackSignal.RemoveListener(OnBackClick);
            HighlightAreaSignal.RemoveListener(HighlightArea);
            ShowDeckEmptyPopupSignal.RemoveListener(ShowDeckEmptyPopup);

            MapView.DeckEmptyPopupCloseClickSignal.RemoveListener(OnDeckEmptyPopupCloseClick);
			MapView.DeckEmptyPopupDeckClickSignal.RemoveListener(OnDeckEmptyPopupDeckClick);

        }

		/// <summary>
		/// Shows the loading panel, plays the click sound by instantiating its prefab, then starts
		/// the asynchronous MainMenu load.
		/// </summary>
		private void OnBackClick ()
		{
			MapView.loadingPanel.SetActive (true);
			Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
			Application.LoadLevelAsync ("MainMenu");
		}

        private void OnDeckEmptyPopupCloseClick()
        {
            MapView.DeckEmptyPopup.SetActive(false);
        }

        private void ShowDeckEmptyPopup()
        {
            MapView.DeckEmptyPopup.SetActive(true);
        }

        /// <summary>
        /// Marks the named area visible, then restyles every area. The named one is focused and
        /// clickable, other unlocked ones are dimmed and not clickable, and locked ones are hidden.
        /// The visibleAreaTransforms list collects the visible areas in MapView.Areas order.
        /// </summary>
        private void HighlightArea(string areaName)
		{
			// Cleared first so the list holds only this call's visible areas.
			visibleAreaTransforms.Clear ();
            var area = Configuration.GetArea(areaName);
            // Visibility is stored on the configuration's area, so it persists and earlier
            // highlighted areas stay visible, dimmed, on later calls.
            area.Visible = true;
            int i = 0;
            foreach (AreaView item in MapView.Areas)
            {
                if (Configuration.GetArea(item.Name).Visible) {
                    if (item.Name == areaName)
                    {//actavive
                        item.SetAlpha(FULL_ALPHA);
                        item.gameObject.SetActive(true);
                        // Scrolls the map to this area and stores its transform in the
                        // RectTransform field.
                        FocusArea(item);
                        item.gameObject.GetComponent<Button>().interactable = true;
						visibleAreaTransforms.Add (item.gameObject.GetComponent<RectTransform> ());
                    }
                    else
                    {
                        item.SetAlpha(LOW_ALPHA);
                        item.gameObject.SetActive(true);
                        item.gameObject.GetComponent<Button>().interactable = false;
						visibleAreaTransforms.Add (item.gameObject.GetComponent<RectTransform> ());
                    }
                }
                else
                {//not unlocked
                    item.SetAlpha(NILL_ALPHA);
                    item.gameObject.SetActive(false);
                }
            }
        }

		/// <summary>
		/// Links the last two collected areas with the foot-path line, so visibleAreaTransforms needs
		/// at least two entries or indexing fails.
		/// </summary>
		IEnumerator FootPathAnim()
		{
			int i = 0;
			MapView.footRenderer.transforms = new RectTransform[2];
			MapView.footRenderer.transforms [0] = visibleAreaTransforms [visibleAreaTransforms.Count - 2];
			MapView.footRenderer.transforms [1] = visibleAreaTransforms [visibleAreaTransforms.Count - 1];

			yield return null;
		}

        /// <summary>
        /// Divides the area's anchored position by the map content size to get a scroll position.
        /// Example: an anchored position of (500, 300) on a 2000 by 1200 map gives (0.25, 0.25) as
        /// the ScrollRect's normalized position.
        /// </summary>
        void FocusArea(AreaView area)
        {
            RectTransform = area.transform as RectTransform;
            var mapWidth = MapView.MapContent.rectTransform.rect.width;
            var mapHeight = MapView.MapContent.rectTransform.rect.height;
          
            var x = RectTransform.anchoredPosition.x/mapWidth;
            var y = RectTransform.anchoredPosition.y / mapHeight;
            var focusVec2 = new Vector2(x,y);
            MapView.ScrollRect.normalizedPosition = focusVec2;
           
        }

        public void DrawPath(AreaView from, AreaView to)
        {


        }
    }
}
