/*
 * Handles the battle screen's UI for GameView: it maps button strings from the view to end-game
 * and end-turn signals, updates the episode label, and stores unit counts in the shared
 * CharacterNumber. The end-turn button is disabled when the player ends a turn and enabled again
 * when the opponent does. Each frame the Escape key toggles the quit-battle popup, and a forced
 * garbage collection runs every 30th frame. Confirming the quit popup reports the match end to the
 * multiplayer service and then ends the game as lost.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Game
{
  [Mediates(typeof(GameView))]
  public class GameMediator : Mediator
  {
    private float time;

    [Inject]
    public GameView GameView { get; set; }

    [Inject]
    public SetEpisodeNameSignal SetEpisodeNameSignal { get; set; }

    [Inject]
    public EndTurnSignal EndTurnSignal { get; set; }

    [Inject]
    public EndGameSignal EndGameSignal { get; set; }

    [Inject]
    public SetCharacterCountSignal SetCharacterCountSignal { get; set; }

    [Inject]
    public CharacterNumber CharacterNumber { get; set; }

    [Inject]
    public LoadActiveMapSignal LoadActiveMapSignal { get; set; }

    [Inject]
    public Welravia.Modules.RT.Service.IBaasRTMultiplayerService MultiplayerService { get; set; }

    public override void OnRegister()
    {
      // Initialize creates ClickedSignal, so it has to run before the listener is added.
      GameView.Initialize();
      GameView.ClickedSignal.AddListener(OnClick);
      SetEpisodeNameSignal.AddListener(SetEpisodeName);
      SetCharacterCountSignal.AddListener(SetCharacterCount);
      EndTurnSignal.AddListener(OnEndTurn);
    }

    private void SetCharacterCount(int PlayerCharacterCount, int OpponentCharacterCount)
    {
      // CharacterNumber is an injected shared object, so these counts stay readable after this
      // mediator is removed.
      CharacterNumber.PlayerCharacterCount = PlayerCharacterCount;
      CharacterNumber.OpponentCharacterCount = OpponentCharacterCount;
    }

    public override void OnRemove()
    {
      GameView.ClickedSignal.RemoveListener(OnClick);
      SetEpisodeNameSignal.RemoveListener(SetEpisodeName);
      EndTurnSignal.RemoveListener(OnEndTurn);
    }

    public void Update()
    {
      // The Escape toggle works only on Android or in the Windows editor, and only while the
      // win/loss popup is fully transparent, so it cannot open over a result screen.
      if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
      {
        if (Input.GetKeyDown(KeyCode.Escape) && GameView.WinLossPopup.GetComponent<CanvasGroup>().alpha == 0)
        {
          if (GameView.EndBattlePopup.activeInHierarchy)
          {
            GameView.EndBattlePopup.SetActive(false);
          }
          else
          {
            GameView.EndBattlePopup.SetActive(true);
          }
        }
      }

      time += Time.deltaTime;
      // A forced full collection runs on each frame whose count is a multiple of 30, and time is
      // zeroed on those frames.
      if (Time.frameCount % 30 == 0)
      {
        time = 0.0f;
        GC.Collect();
      }
    }

    private void OnClick(string buttonText)
    {
      // The strings come from the buttons through GameView.OnClick; any text not listed here is
      // ignored.
      switch (buttonText)
      {
        case "Win":
          EndGameSignal.Dispatch(EndGameType.Won);
          break;
        case "Lose":
          EndGameSignal.Dispatch(EndGameType.Lost);
          break;
        case "EndTurn":
          EndTurnSignal.Dispatch(EndTurnType.Player);
          break;
        case "EndBattleYes":
          AbortBattle();
          break;
        case "EndBattleNo":
          EndBattleNoClicked();
          break;
      }
    }

    private void SetEpisodeName(string name) => GameView.Episode.text = name;

    private void OnEndTurn(EndTurnType type)
    {

      // The button is locked while the opponent plays and unlocked once the opponent's turn ends.
      switch (type)
      {
        case EndTurnType.Player:
          GameView.EndTurnButton.interactable = false;
          break;
        case EndTurnType.Opponent:
          GameView.EndTurnButton.interactable = true;
          break;
      }
    }

    private void AbortBattle()
    {
      Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
      GameView.EndBattlePopup.SetActive(false);
      // The multiplayer service is told the match ended with false before the local loss is
      // dispatched.
      MultiplayerService.GameEndSignal.Dispatch(false);
      EndGameSignal.Dispatch(EndGameType.Lost);

    }
    private void EndBattleNoClicked()
    {
      Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
      GameView.EndBattlePopup.SetActive(false);
    }
  }
}
