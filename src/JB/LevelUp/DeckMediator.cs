/*
 * Wires the deck view into the level-up flow. On registration it prepares the view and takes one
 * delivery of SetDeckSignal, which builds the cards and subscribes to each card's click. Every
 * click is re-sent as ShowLevelUpPopupSignal with the clicked card.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.LevelUp
{
    [Mediates(typeof(DeckView))]
    public class DeckMediator:Mediator
    {
        [Inject]
        public DeckView DeckView { get; set; }
        [Inject]
        public SetDeckSignal SetDeckSignal { get; set; }
        [Inject]
        public ShowLevelUpPopupSignal ShowLevelUpPopupSignal { get; set; }

        public override void OnRegister()
        {
            DeckView.Initialize();
            // AddOnce removes the listener after its first dispatch, so a second SetDeckSignal
            // does not add duplicate cards.
            SetDeckSignal.AddOnce(SetDeck);
		}

        /// <summary>
        /// RemoveListener covers the case where SetDeckSignal never fired, and the loop
        /// unsubscribes the cards built if it did.
        /// </summary>
        public override void OnRemove()
        {
            SetDeckSignal.RemoveListener(SetDeck);
            foreach (DeckCharacterView deckCharacterView in DeckView.DeckCharacterViews)
            {
                deckCharacterView.ClickedSignal.RemoveListener(OnClick);
            }
        }

        private void SetDeck(IDictionary<Character, int> characters)
        {
            DeckView.SetDeck(characters);
            // Listeners are added after DeckView.SetDeck because the cards and their signals exist
            // only once it has run.
            foreach (DeckCharacterView deckCharacterView in DeckView.DeckCharacterViews)
            {
				deckCharacterView.ClickedSignal.AddListener(OnClick);
            }
        }

        private void OnClick(DeckCharacterView deckCharacterView)
        {
            ShowLevelUpPopupSignal.Dispatch(deckCharacterView);
        }
    }
}
