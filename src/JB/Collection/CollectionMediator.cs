/*
 * Drives the collection screen's tab switching and closing. Button clicks from CollectionView
 * arrive as a CollectionButtonType, and each click first instantiates the
 * "AudioPrefabs/ButtonClick" prefab. Each tab hides all three scroll views before showing the
 * chosen one, so exactly one of them is visible afterwards. On Android and in the Windows editor,
 * Update watches for Escape: it closes every open dialog, and only when none was open does it hide
 * the whole collection view.
 */
using System;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using WelraVia.JB;
using Welravia.Analytics;

namespace WelraVia.JB.Collection
{
	public class CollectionMediator : Mediator
	{
		public CollectionMediator()
		{
		}

		[Inject]
		public CollectionView CollectionView { get; set; }

		[Inject]
		public SendAnalyticsSignal SendAnalyticsSignal { get; set; }

		public override void OnRegister ()
		{
			CollectionView.Initialize ();
			CollectionView.ClickSignal.AddListener (OnClick);
			// The characters tab is the one shown when the screen registers.
			DisplayCharacterCards ();
		}	

		public override void OnRemove()
		{
			CollectionView.ClickSignal.RemoveListener (OnClick);
		}

		void OnClick (CollectionButtonType type)
		{
			UnityEngine.Object.Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
			switch (type) {
			case CollectionButtonType.Spells:
				DisplaySpellCards ();
				break;
			case CollectionButtonType.Characters:
				DisplayCharacterCards ();
				break;
			case CollectionButtonType.Back:
				Back ();
				break;
			case CollectionButtonType.Potions:
				DisplayPotionCards ();
				break;	

			}
		}

		/// <summary>
		/// Mediator derives from MonoBehaviour, so Unity calls this once per frame.
		/// </summary>
		public void Update()
		{
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					// Escape first closes open dialogs, so one press can close several; the view
					// is hidden only on a press when no dialog was active.
					Boolean allInactive = true;
					foreach (GameObject collectionDialog in CollectionView.CollectionDialogsPopup){
						if (collectionDialog.activeInHierarchy == true){
							collectionDialog.SetActive (false);
							allInactive = false;
						}
					}
					if (allInactive == true){
						Back ();
					}
				}
			}
		}

		private void DisplaySpellCards()
		{
			DisableAllPacks ();
			CollectionView.SpellsScrollView.SetActive (true);
		}

		private void DisplayCharacterCards()
		{
			DisableAllPacks ();
			CollectionView.CharactersScrollView.SetActive (true);
		}	

		private void DisplayPotionCards()
		{
			DisableAllPacks ();
			CollectionView.PotionsScrollView.SetActive(true);
		}

		private void Back()
		{
			CollectionView.gameObject.SetActive(false);
		}

		private void DisableAllPacks()
		{
			CollectionView.PotionsScrollView.SetActive(false);
			CollectionView.CharactersScrollView.SetActive(false);
			CollectionView.SpellsScrollView.SetActive (false);
		}
	}
}
