/*
 * Holds the map scene's references: areas, scroll view, foot-path line, popups and the tutorial
 * object groups. It turns UI button callbacks into signals that its mediator listens to.
 * Initialize must run before any listener is attached, because it creates each signal fresh.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace WelraVia.JB.Map
{
    public class MapView : View
    {
		public GameObject loadingPanel;
        public List<AreaView> Areas;

        /// <summary>
        /// Unlike the public fields, these are private and are not serialized by Unity.
        /// </summary>
        Dictionary<string, Vector2> mapPoints;
        Vector2[] footPositions;

        public UILineConnector footRenderer;
        public ScrollRect ScrollRect;

        public Animator EpisodeListAnimator;
		public Image MapContent;

		public GameObject DeckEmptyPopup;

		public GameObject[] AllInteractibleGameObjects;
		public GameObject[] TutorialStep0;
		public GameObject[] TutorialStep1;
		public GameObject[] SpellTutorialStep;

		public GameObject[] MapDialogsPopups;

        internal Signal BackSignal { get; private set; }
        internal Signal DeckEmptyPopupCloseClickSignal { get; set; }
		internal Signal DeckEmptyPopupDeckClickSignal { get; set; }
        internal Signal ToggleEpisodeListSignal { get; set; }

        /// <summary>
        /// Replaces every signal with a new instance, so listeners attached to earlier instances
        /// would no longer be called.
        /// </summary>
        internal void Initialize()
        {
            BackSignal = new Signal();
            DeckEmptyPopupCloseClickSignal = new Signal();
            DeckEmptyPopupDeckClickSignal = new Signal();
            ToggleEpisodeListSignal = new Signal();
        }
        
		/// <summary>
		/// Button callbacks only dispatch their signal; the mediator decides what happens.
		/// </summary>
		public void OnBackClick()
        {
            BackSignal.Dispatch();
        }

        public void OnValueChange()
        {
        }

		public void OnDeckEmptyPopupCloseClick()
        {
            DeckEmptyPopupCloseClickSignal.Dispatch();
        }

		public void OnDeckEmptyPopupDeckClick()
        {
            DeckEmptyPopupDeckClickSignal.Dispatch();
        }

		public void OnToggleEpisodeListClick()
        {
			ToggleEpisodeListSignal.Dispatch ();
        }
    }
}
