/*
 * Exposes the collection screen's scroll views and dialogs, and turns each button handler into a
 * ClickSignal dispatch carrying its CollectionButtonType. Initialize must run before any button is
 * pressed, since it creates the signal.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Collection
{
	public class CollectionView : View
	{

		internal Signal<CollectionButtonType> ClickSignal{get; private set;}


		public GameObject CharactersScrollView;
        public GameObject SpellsScrollView;
        public GameObject PotionsScrollView;
        /// <summary>
        /// Dialogs that Escape closes before the screen itself is hidden.
        /// </summary>
        public GameObject[] CollectionDialogsPopup;

		internal void Initialize ()
		{
			ClickSignal = new Signal<CollectionButtonType> ();
		}

		public void OnCardsClick()
		{
			ClickSignal.Dispatch (CollectionButtonType.Characters);
		}

		public void OnSpellsClick()
		{
			ClickSignal.Dispatch(CollectionButtonType.Spells);
		}

		public void OnBackClick()
		{
			ClickSignal.Dispatch(CollectionButtonType.Back);
		}
       
        public void OnPotionsClick()
        {
            ClickSignal.Dispatch(CollectionButtonType.Potions);
        }
	}
}
