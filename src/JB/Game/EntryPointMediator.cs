/*
 * Connects an EntryPointView deploy card to the game: when the card's button is clicked, the
 * mediator plays a click sound, stores the card's character as the unit waiting to be deployed,
 * and dispatches ShowLanesSignal with the card so a lane can be picked.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace WelraVia.JB.Game
{
  [Mediates(typeof(EntryPointView))]
  public class EntryPointMediator : Mediator
  {
    [Inject]
    public EntryPointView EntryPointView { get; set; }

    [Inject]
    public DeployCharacterSignal DeployCharacterSignal { get; set; }

    [Inject]
    public DisableUISignal DisableUISignal { get; set; }

    [Inject]
    public ShowLanesSignal ShowLanesSignal { get; set; }

    public override void OnRegister()
    {
      // Initialize creates ClickedSignal, so it has to run before the listener is added.
      EntryPointView.Initialize();
      EntryPointView.ClickedSignal.AddListener(AddCharacterToQueue);
    }

    public override void OnRemove()
    {
      EntryPointView.ClickedSignal.RemoveListener(AddCharacterToQueue);
    }
    private void AddCharacterToQueue()
    {
      Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
      // The pending unit is kept in a static field on GameplayView, so a later click on another
      // card replaces it.
      GameplayView.ToBeDeployedPlayerUnit = EntryPointView.Character;
      ShowLanesSignal.Dispatch(EntryPointView);
    }
  }
}
