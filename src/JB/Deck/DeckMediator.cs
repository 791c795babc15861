/*
 * Connects the deck screen's view to game state. On registration it creates the view's signals and
 * listens to the view's clicks and to the count, shop-popup, tutorial and visit signals. It then
 * shows the character collection and moves the deck tutorial on. Clicks arrive as DeckClickType
 * values: two of them switch between the two collections, and the third closes the screen after
 * dispatching UpdateHUDSignal. Every frame it refreshes the coin label. On Android or in the
 * Windows editor, Escape first closes any open dialog and closes the deck only when none was open.
 * Tutorial progress lives in TutorialData.DeckAndHeal, and both step methods change it.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using WelraVia.Gamesparks;
using System;
using WelraVia.JB.MainMenu;
using WelraVia.JB.ShowHintPopup;
using Welravia.Analytics;

namespace WelraVia.JB.Deck {
  /// <summary>
  /// Mediator applies logic to the view - specifically relating to the 'content' of the view
  /// rather than its status.
  /// </summary>
  
  /*
    DeckMediator is responsible for delegating the Cards to be shown in deck.

*/
  [Mediates(typeof(DeckView))]
  public class DeckMediator : Mediator {

    [Inject]
    public DeckView DeckView { get; set; }

    [Inject]
    public IPlayer Player { get; set; }

    [Inject]
    public SetMaxCountSignal SetMaxCountSignal { get; set; }

    [Inject]
    public SetLeftCountSignal SetLeftCountSignal { get; set; }

    [Inject]
    public ShowGoToShopPopupSignal ShowGoToShopPopupSignal { get; set; }
    [Inject]
    public TutorialData TutorialData { get; set; }

    [Inject]
    public TutorialStep0CompletedSignal TutorialStep0CompletedSignal { get; set; }



    [Inject]
    public Welravia.Analytics.SendAnalyticsSignal SendAnalyticsSignal {get; set;}
[Inject]
    public StartDeckSignal StartDeckSignal { get; set; }
    [Inject]
    public ShowShopPopupSignal ShowShopPopupSignal { get; set; }
    [Inject]
    public UpdateHUDSignal UpdateHUDSignal { get; set; }

    [Inject]
    public VisitDeckSignal visitDeckSignal { get; set; }


    
    /// <summary>
    /// Called when the view is registered
    /// Initialize the character cards and show the inventory in the deck
    /// </summary>
    public override void OnRegister() {
      // DeckView.Initialize creates the view's signals, so it has to run before any of the
      // view-signal AddListener calls below, which would otherwise find them null.
      DeckView.Initialize();
      DeckView.ClickedSignal.AddListener(this.OnClick);
      DeckView.GoToShopClickSignal.AddListener(OnGoToShopClick);
      DeckView.GoToShopPopupCloseClickSignal.AddListener(OnGoToShopPopupCloseClick);
      // AddOnce means only the first max-count dispatch reaches SetMaxCount; later dispatches
      // leave the label as it is.
      SetMaxCountSignal.AddOnce(this.SetMaxCount);
      SetLeftCountSignal.AddListener(this.SetLeftCount);
      ShowGoToShopPopupSignal.AddListener(ShowGoToShopPopup);
      // HealPopupMediator dispatches this signal when its heal button is pressed, so that press
      // moves the deck tutorial from step 0 to step 1.
      TutorialStep0CompletedSignal.AddListener(TutorialStep1);

      ShowCharacterCards();
      // Runs once per registration, so each registration moves the tutorial on by at most one
      // step.
      CheckForTutorial();
      visitDeckSignal.AddListener(VisitDeck);
    }
    /// <summary>
    /// Called when the view is removed
    /// </summary>
    public override void OnRemove() {
      this.DeckView.ClickedSignal.RemoveListener(this.OnClick);
      SetLeftCountSignal.RemoveListener(this.SetLeftCount);
      ShowGoToShopPopupSignal.RemoveListener(ShowGoToShopPopup);
      TutorialStep0CompletedSignal.RemoveListener(TutorialStep1);
      visitDeckSignal.RemoveListener(VisitDeck);
    }

    /// <summary>
    /// Unity calls OnEnable each time this object becomes active; the null check skips the dispatch
    /// whenever the signal has not been injected.
    /// </summary>
    private void OnEnable () {
      if (StartDeckSignal != null)
        StartDeckSignal.Dispatch();
    }

    /// <summary>
    /// Does nothing once the tutorial is completed; otherwise it runs the method for the saved step
    /// 0, 1 or 2, and any other step value does nothing.
    /// </summary>
    void CheckForTutorial(){
      if (TutorialData.DeckAndHeal.IsCompleted)
        return;
      switch (TutorialData.DeckAndHeal.DeckTutorialStep) {
        case 0:
          TutorialStep0 ();
          break;
        case 1:
          TutorialStep1 ();
          break;
        case 2:
          TutorialStep2 ();
          break;
      }
    }

    private void TutorialStep2(){
    }
    /// <summary>
    /// Reverses step 0: its guides are hidden and every interactive object is shown again. With
    /// NumberOfStepsRemaining at 2, step 0 leaves 1 and this step leaves 0, which marks the
    /// tutorial completed.
    /// </summary>
    private void TutorialStep1(){
      foreach (GameObject go in DeckView.TutorialStep0)
        go.SetActive (false);
      foreach (GameObject go in DeckView.TutorialStep1)
        go.SetActive (true);
      foreach (GameObject go in DeckView.AllInteractibleGameObjects)
        go.SetActive (true);

      TutorialData.DeckAndHeal.NumberOfStepsRemaining -= 1;
      if (TutorialData.DeckAndHeal.NumberOfStepsRemaining <= 0)
        TutorialData.DeckAndHeal.IsCompleted = true;

      TutorialData.DeckAndHeal.DeckTutorialStep++;
    }
    private void TutorialStep0(){
      // The step counter moves on first, so the saved state already points at step 1 while the
      // step 0 guides are showing.
      TutorialData.DeckAndHeal.DeckTutorialStep++;
      foreach (GameObject go in DeckView.AllInteractibleGameObjects)
        go.SetActive (false);
      foreach (GameObject go in DeckView.TutorialStep0)
        go.SetActive (true);
      TutorialData.DeckAndHeal.NumberOfStepsRemaining -= 1;
      if (TutorialData.DeckAndHeal.NumberOfStepsRemaining <= 0)
        TutorialData.DeckAndHeal.IsCompleted = true;
    }

    private void ShowGoToShopPopup(){
      DeckView.GoToShopPopup.SetActive (true);
    }
    private void OnGoToShopPopupCloseClick(){
      DeckView.GoToShopPopup.SetActive (false);
    }
    private void OnGoToShopClick(){
      ShowShopPopupSignal.Dispatch ();
      Back ();
    }
	public void Update(){
		// Reads the "Coin" entry every frame, so the label follows any change made elsewhere
		// without needing a signal.
		DeckView.Coin.text = string.Format ("{0}", Player.Consumables ["Coin"]);
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				bool allInactive = true;
              foreach(GameObject go in DeckView.DeckDialogsPopup)
              {
                  if (go.activeInHierarchy) {
                  go.SetActive(false);
                  allInactive = false;
                  }
              }
	              // One Escape press closes every open dialog at once; only a press with no dialog
	              // open closes the deck itself.
	              if(allInactive)
                  Back();
			}
		}
	}
    private void OnAccountDetailsResponse(AccountDetailsResponseDataObject response) {
      if (!response.HasErrors) {
      Debug.Log("Account Details Found...");
      string displayName = response.DisplayName;
      int currency1 = (int)response.Currency1;
      int gold = (int)response.Gold;

      Player.Consumables["Coin"] = gold;
      } else {
          Debug.Log("Error Retrieving Account Details...");
      }
    }
    /// <param name="type">Type of click</param>
    private void OnClick(DeckClickType type) {
      // The click sound is created for every click type, before the switch handles it.
      UnityEngine.Object.Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
      switch (type) {
        //On back click made, back events executed 
        case DeckClickType.Back:
          Back();
          break;
        // On card button click, show cards
        case DeckClickType.CharacterCardButton:
          ShowCharacterCards();
          break;
        case DeckClickType.SpellCardButton:
          ShowSpellCards();
          break;
      }
    }

    //Showing deck collection with towers
    private void ShowCharacterCards() {

      DeckView.ActiveCollection.SetActive(true);
      DeckView.DeckCollection.SetActive(false);
    }

    //Showing deck collection with spells
    private void ShowSpellCards() {
      DeckView.ActiveCollection.SetActive(false);
      DeckView.DeckCollection.SetActive(true);
    }
    //Updating the HUD and hiding the deck view
    private void Back() {
      // The HUD update is dispatched before the deck is hidden, so the HUD is refreshed as the
      // player returns to it.
      UpdateHUDSignal.Dispatch ();
      DeckView.gameObject.SetActive(false);
    }

    //Showing maximum size of a deck
    private void SetMaxCount(int count) {
      // "D2" pads to at least two digits: 5 shows as "05", while 123 stays "123".
      DeckView.MaxCount.text = string.Format("Max deck size: {0}", count.ToString("D2"));
    }
    //Unallocated slots 
    private void SetLeftCount(int count) {
      DeckView.LeftCount.text = string.Format("Unallocated slots: {0}", count.ToString("D2"));
    }

    private void VisitDeck(){
      // Reopens the same deck view through visitDeckSignal.
      DeckView.gameObject.SetActive (true);
    }
  }
}
