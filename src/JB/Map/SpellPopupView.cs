/*
 * Holds the spell popup's references, meaning the character templates, their containers and the
 * loading panel, and exposes Play and Cancel clicks as signals. Initialize creates the signals and
 * empty image lists, so it must run before the mediator attaches listeners or adds images.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace WelraVia.JB.Map
{
    public class SpellPopupView : View
    {
        public Signal PlayClickedSignal { get; set; }
		public Signal CancelClickedSignal { get; set; }

		public Image PlayerCharacter;
		public Image OpponentCharacter;
        public GameObject LoadingPanel;
		public RectTransform PlayerCharacterContainerTranform;
		public RectTransform OpponentCharacterContainerTranform;

		public GameObject[] GameObjectsToShowInTutorial;

		public List<Image> PlayerCharacterImages;
		public List<Image> OpponentCharacterImages;

		public void Initialize()
		{
			PlayClickedSignal = new Signal ();
			CancelClickedSignal = new Signal ();
			// New lists replace any images collected before, though the image objects themselves
			// stay in the scene.
			PlayerCharacterImages = new List<Image> ();
			OpponentCharacterImages = new List<Image> ();

		}
        public void OnPlayClick()
        {
			PlayClickedSignal.Dispatch ();
        }

		public void OnCancelClick()
		{
			CancelClickedSignal.Dispatch ();
		}


    }
}
