using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Deck {
  /// <summary>
  /// Represents the DeckView to users
  /// </summary>
  
    /*
        DeckView is created with the idea of sharing with players about the cards that an 
        individual player can place in the game as a possible towers and viles,
        this view can be controlled by provided view switchers.

    */
  
  public class DeckView : View {
	
	/*
        Public texts to display the properties of the text objects.
	
    		1. Max count of the objects that can be created in the deck
    		2. Left over spaces in the deck.
    		3. The amount of coins that is been available to spend on the deck.
    */

    public Text MaxCount;
    /// <summary>
    /// Shows unallocated slots in the two-digit format set by the mediator.
    /// </summary>
    public Text LeftCount;
    /// <summary>
    /// Coin text is rewritten every frame by the mediator from the player's "Coin" consumable.
    /// </summary>
    public Text Coin;

	/*
	    Gameobjects for the deck empty popup, the card collections and the popup to access the store.
	*/
    public GameObject DeckEmptyPopup;
    public GameObject ActiveCollection;
    public GameObject DeckCollection;
    public GameObject GoToShopPopup;


	/*
        Gameobjects that are hidden at the start of the tutorial and shown again in its next step.
    */
    public GameObject[] AllInteractibleGameObjects;

    /*
        Tutorial steps to be followed sequenctially while showcasing the guide objects.
    */
    public GameObject[] TutorialStep0;
    public GameObject[] TutorialStep1;

    /*
        Dialog popups that are closed by the back key before the deck itself is closed.
    */
    public GameObject[] DeckDialogsPopup;

    internal Signal<DeckClickType> ClickedSignal { get; private set; }
    internal Signal GoToShopPopupCloseClickSignal { get; set; }
    internal Signal GoToShopClickSignal { get; set; }
    
    /// <summary>
    /// Initialize a signal obect
    ///  Clicked signal is dispatched on clicking back button and card buttons.
    /// </summary>

    internal void Initialize() {
      GoToShopPopupCloseClickSignal = new Signal ();
      GoToShopClickSignal = new Signal ();
      ClickedSignal = new Signal<DeckClickType>();
    }
    /// <summary>
    /// On back click backbutton action and dispatching the deckClick signal from the class.
    /// </summary>
    public void OnBackClick() {
      ClickedSignal.Dispatch(DeckClickType.Back);
    }
    /// <summary>
    ///  On character cards button click, character cards button action and dispatching the ClickedSignal.
    /// </summary>
    public void OnCharacterCardsButtonClick() {
      ClickedSignal.Dispatch(DeckClickType.CharacterCardButton);
    }
    /// <summary>
    /// On spell cards button click, spell cards button action and dispatching the ClickedSignal.
    /// </summary>
    public void OnSpellCardsButtonClick() {
      ClickedSignal.Dispatch(DeckClickType.SpellCardButton);
    }
    /// <summary>
    /// On deck empty popup click, deck empty popup popup setactive is made to false to make it inactive on a player screen.
    /// </summary>
    public void OnDeckEmptyPopupClick() {
      // This popup is closed directly in the view, with no mediator involved.
      DeckEmptyPopup.SetActive(false);
    }

    public void OnGoToShopPopupCloseClick(){
      GoToShopPopupCloseClickSignal.Dispatch ();
    }
    public void OnGoToShopClick(){
      GoToShopClickSignal.Dispatch ();
    }

  }
}
