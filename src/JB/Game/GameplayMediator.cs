/*
 * Runs one battle screen: it wires GameplayView to the game's signals, places characters and
 * heroes, spends mana on deployments, counts deaths to decide a win or loss, and drives the
 * in-battle tutorial. OnRegister clears the static InGameCharacters lists, sets character counts
 * and multiplayer options, initializes the view and asks for characters to be instantiated;
 * OnCharacterInstantiation then places the heroes. During play, ShowLanes records the active entry
 * point that OnLaneSelect later charges and empties. OnCharacterDeath updates the shared
 * CharacterNumber counts and InGameCharacters lists before it dispatches EndGameSignal. Tutorial
 * steps pause the game through Time.timeScale until ResetTutorialGameObjects sets it back to 1.
 */
using Welravia.Modules.RT;
using Welravia.Modules.RT.Service;
using WelraVia.JB.Collection;
using WelraVia.JB.Episodes;
using System;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Game
{
    /// <summary>
    /// StrangeIoC creates this mediator for a GameplayView, fills the injected properties below,
    /// then calls OnRegister; OnRemove is its counterpart when the mediator is removed.
    /// </summary>
    [Mediates(typeof(GameplayView))]
    public class GameplayMediator : Mediator
    {
        // --------------Views--------------
        [Inject]
		public GameplayView GameplayView { get; set; }
        // --------------Players--------------
        [Inject]
        public IPlayer Player { get; set; }
        [Inject]
        public IOpponent Opponent { get; set; }
        [Inject]
        public ISpellCollection SpellCollection { get; set; }
        // --------------Signals--------------
        [Inject]
        public InstantiateCharactersSignal InstantiateCharactersSignal { get; set; }
        [Inject]
        public CharactersInstantiatedSignal CharactersInstantiatedSignal { get; set; }
        [Inject]
        public InitializeAISignal InitializeAISignal { get; set; }
        [Inject]
        public InitializeNewAISignal InitializeNewAISignal { get; set; }
        [Inject]
        public SpellStrategyAISignal SpellStrategyAISignal { get; set; }

        [Inject] public DeployCharactersThroughAISignal DeployCharactersThroughAISignal { get; set; }
        [Inject] public ReadyUpMultiplayerMatch ReadyUpMultiplayerMatch { get; set; }

        [Inject]
        public PlayerReadySignal PlayerReadySignal { get; set; }
        [Inject]
        public EndTurnSignal EndTurnSignal { get; set; }
        /// <summary>
        /// Shared per-side unit counts; OnCharacterDeath decrements them and treats a value of zero
        /// or less as that side being wiped out.
        /// </summary>
        [Inject]
        public CharacterNumber CharacterNumber { get; set; }
		// --------------Episode Data--------------
		[Inject]
		public IEpisode Episode { get; set; }
		[Inject]
		public DisableUISignal DisableUISignal { get; set; }
        [Inject]
        public LaneSelectedSignal LaneSelectedSignal { get; set; }
        [Inject]
        public ShowLanesSignal ShowLanesSignal { get; set; }
        [Inject]
        public HideLanesSignal HideLanesSignal { get; set; }
        [Inject]
        public CharacterDiedSignal CharacterDiedSignal { get; set; }
        [Inject]
        public EndGameSignal EndGameSignal { get; set; }
        [Inject]
        public WelraVia.JB.Quests.CheckForQuestSignal CheckForQuestSignal { get; set; }
        [Inject]
        public DeploySpellSignal DeploySpellSignal { get; set; }
        [Inject]
        public SpawnCharacterSignal SpawnCharacterSignal { get; set; }

        [Inject]
        public IConfiguration Configuration { get; set; }
        [Inject]
        public TutorialData TutorialData { get; set; }
        [Inject]
        public SpellTutorialStep0CompletedSignal SpellTutorialStep0CompletedSignal { get; set; }
        [Inject]
        public IBaasRTMultiplayerService MultiplayerService { get; set; }
        [Inject]
        public DiedCharacterDetailsSignal DiedCharacterDetailsSignal { get; set; }
        [Inject]
        public RemoveFromPlayerConsumablesSignal RemoveFromPlayerConsumablesSignal { get; set; }
        [Inject]
        public ShowMultiplayerIntroPopupSignal ShowMultiplayerIntroPopupSignal { get; set; }
        [Inject]
        public ICharacterCollectionsService CharacterCollectionsService { get; set; }

        /// <summary>
        /// Used only to fetch the hero card names when the heroes are placed.
        /// </summary>
        [Inject]
        public ICharacterCollection characterCollection { get; set; }
        public override void OnRegister()
        {
            // InGameCharacters is reached through its type rather than an instance, so its lists
            // outlive a single mediator; clearing them here keeps the previous match's characters
            // out of this match's lookups.
            InGameCharacters.AliveCharacters.Clear();
            InGameCharacters.OpponentCharacters.Clear();
            InGameCharacters.PlayerCharacters.Clear();
            if (Episode.EpisodeType == EpisodeType.Multiplayer)
            {
                Debug.Log("Game is a multiplayer match!");
                // Set for every multiplayer episode, AI opponents included;
                // OnCharacterInstantiation reads it to decide whether an opponent hero is placed.
                GameplayView.IsPVPMatch = true;
                Debug.Log(Configuration.CurrencyValueForMultiplayer + " Coins are remving");

                // Only a human opponent's spawn points are handed to the multiplayer service,
                // which uses them to place the characters that side sends.
                if (!Episode.OpponentIsAI)
                {
                    MultiplayerService.SetOpponentSpawnPointsSignal.Dispatch(GameplayView.OpponentSpawnPositions);
                }

                // Inside the multiplayer branch this starts the newer AI for an AI opponent;
                // single-player episodes start their AI later, in OnCharacterInstantiation.
                if (Episode.OpponentIsAI && Episode.EpisodeType != EpisodeType.Story)
                {
                    InitializeNewAISignal.Dispatch(GameplayView);
                }
            }
           
            GameUtility.SetSpells(GameplayView.Spells, Player.Spells);

            CharacterDiedSignal.AddListener(OnCharacterDeath);
            EndGameSignal.AddListener(OnEndGame);
            SpawnCharacterSignal.AddListener(SpawnMultiplayerCharacter);

            // Because && binds tighter than ||, this reads as (AI opponent and Multiplayer) or
            // Tournament. A Tournament episode therefore always takes its count from
            // Opponent.Characters, as does an AI multiplayer match; a human multiplayer match or a
            // story episode uses Episode.OpponentCharacters.
            if (Episode.OpponentIsAI && Episode.EpisodeType == EpisodeType.Multiplayer || Episode.EpisodeType == EpisodeType.Tournament)
            {
                GameplayView.OpponentCharacterCount = Opponent.Characters.Count;
            }
            else
            {
                GameplayView.OpponentCharacterCount = Episode.OpponentCharacters.Count;
            }
            GameplayView.PlayerCharacterCount = Player.Characters.Count;

            PlayerReadySignal.AddListener(OnPlayerReady);
            DisableUISignal.AddListener(DisableUI);

            // The instantiation listener is attached only after the request is dispatched, so
            // OnCharacterInstantiation runs only if CharactersInstantiatedSignal fires after that
            // dispatch returns; AddOnce also means it runs at most one time.
            GameplayView.Initialize();
            InstantiateCharactersSignal.Dispatch(GameplayView);
            CharactersInstantiatedSignal.AddOnce(OnCharacterInstantiation);

            EndTurnSignal.AddListener(OnTurnEnd);

            LaneSelectedSignal.AddListener(OnLaneSelect);

            ShowLanesSignal.AddListener(ShowLanes);
            HideLanesSignal.AddListener(HideLanes);

            SpellTutorialStep0CompletedSignal.AddListener(ResetTutorialGameObjects);

            ShowMultiplayerIntroPopupSignal.AddListener(ShowMultiplayerIntro);

            // Dispatched last, after every listener is attached, with the spell collection and the
            // opponent.
            SpellStrategyAISignal.Dispatch(SpellCollection, Opponent);
        }

        /// <summary>
        /// Shows the countdown in every case. Against an AI nothing else will report readiness, so
        /// the mediator dispatches PlayerReadySignal itself after three seconds; against a human
        /// opponent it only shows the countdown.
        /// </summary>
        private void ShowMultiplayerIntro(string opponentName)
        {
            GameplayView.CountDown.SetActive(true);
            if (Episode.OpponentIsAI)
            {
                StartCoroutine(SetPlayersActive());
            }
        }

        IEnumerator SetPlayersActive()
        {
            // WaitForSeconds uses scaled time, so a tutorial pause with timeScale 0 also holds
            // this delay.
            yield return new WaitForSeconds(3f);
            PlayerReadySignal.Dispatch();
        }

        /// <summary>
        /// Removes each listener that OnRegister attached with AddListener; the instantiation
        /// listener was added with AddOnce and is not removed here.
        /// </summary>
        public override void OnRemove()
        {
            EndTurnSignal.RemoveListener(OnTurnEnd);
            DisableUISignal.RemoveListener(DisableUI);
            CharacterDiedSignal.RemoveListener(OnCharacterDeath);
            EndGameSignal.RemoveListener(OnEndGame);
            SpawnCharacterSignal.RemoveListener(SpawnMultiplayerCharacter);
            PlayerReadySignal.RemoveListener(OnPlayerReady);
            LaneSelectedSignal.RemoveListener(OnLaneSelect);
            ShowLanesSignal.RemoveListener(ShowLanes);
            HideLanesSignal.RemoveListener(HideLanes);
            SpellTutorialStep0CompletedSignal.RemoveListener(ResetTutorialGameObjects);
            ShowMultiplayerIntroPopupSignal.RemoveListener(ShowMultiplayerIntro);
        }

        /// <summary>
        /// Called once the game starts against an AI or in a non-multiplayer episode.
        /// </summary>
        void DeployOpponentSpells()
        {
            StartCoroutine(AIDeploySpells());
        }
        IEnumerator DeploySpellOne()
        {
            // Waits ten seconds of scaled time, then casts the opponent's first spell.
            yield return new WaitForSeconds(10f);
            SpellVO spell = new SpellVO(Opponent.Spells[0] , false);
            DeploySpellSignal.Dispatch(spell);
            if (Player.WinStreak >= 3)
            {
                new WaitForSeconds(15f);
                SpellVO _spell = new SpellVO(Opponent.Spells[2], false);
                DeploySpellSignal.Dispatch(spell);
                
            }
 
        }
        IEnumerator DeploySpellTwo()
        {
            yield return new WaitForSeconds(10f);
            SpellVO spell = new SpellVO(Opponent.Spells[1], false);
            DeploySpellSignal.Dispatch(spell);
            if (Player.WinStreak >= 3)
            {
                new WaitForSeconds(17f);
                SpellVO _spell = new SpellVO(Opponent.Spells[3], false);
                DeploySpellSignal.Dispatch(spell);
            }

        }
        /// <summary>
        /// Casts the opponent's spells two at a time, ten seconds apart. With four spells, spells 0
        /// and 1 are cast at ten seconds and spells 2 and 3 at twenty.
        /// </summary>
        IEnumerator AIDeploySpells()
        {
            for (var i = 0; i < Opponent.Spells.Count; i+=2)
            {
                yield return new WaitForSeconds(10f);
                SpellVO spell = new SpellVO(Opponent.Spells[i], false);
                SpellVO spell2 = new SpellVO(Opponent.Spells[i+1], false);

                DeploySpellSignal.Dispatch(spell);
                DeploySpellSignal.Dispatch(spell2);
            }
        }
        /// <summary>
        /// Replaces the opponent's spells with a fixed pair chosen by the player's win streak. A
        /// streak of 5 or more gives Charge and CriticalHits; exactly 4 gives Invincible and
        /// CriticalHits; 2 or 3 gives SuperStrong and Invincible; 0 or 1 gives LastBlow and
        /// Invincible; a negative streak leaves the list empty.
        /// </summary>
        void SetOpponentSpells()
        {
            Opponent.Spells.Clear();
            if (Player.WinStreak > 4)
            {
                Opponent.Spells.Add(SpellCollection.GetSpell("Charge"));
                Opponent.Spells.Add(SpellCollection.GetSpell("CriticalHits"));
            }
            else if (Player.WinStreak > 3)
            {
                Opponent.Spells.Add(SpellCollection.GetSpell("Invincible"));
                Opponent.Spells.Add(SpellCollection.GetSpell("CriticalHits"));
            }
            else if (Player.WinStreak >= 2)
            {
                Opponent.Spells.Add(SpellCollection.GetSpell("SuperStrong"));
                Opponent.Spells.Add(SpellCollection.GetSpell("Invincible"));
            }
            else if (Player.WinStreak >= 0)
            {
                Opponent.Spells.Add(SpellCollection.GetSpell("LastBlow"));
                Opponent.Spells.Add(SpellCollection.GetSpell("Invincible"));
            }
        }
        /// <summary>
        /// Handler for CharacterDiedSignal, which removes it at the end of the game so later deaths
        /// change nothing.
        /// </summary>
        void OnCharacterDeath(CharacterView diedCharacter)
        {
            InGameCharacters.AliveCharacters.Remove(diedCharacter);
            if (diedCharacter.IsPlayerCharacter)
            {
                // The side's count and list are kept in step so that the end checks below see the
                // death that was just handled.
                CharacterNumber.PlayerCharacterCount--;
                InGameCharacters.PlayerCharacters.Remove(diedCharacter);
            }
            else
            {
                CharacterNumber.OpponentCharacterCount--;
                // Only opponent deaths count toward the player's defeated-unit total and trigger
                // the Kill quest check.
                Player.NumberOfUnitsDefeated++;
                CheckForQuestSignal.Dispatch(WelraVia.JB.Quests.QuestObjective.Kill);

                InGameCharacters.OpponentCharacters.Remove(diedCharacter);
            }
            // Against a human opponent the death is first reported through the service. The
            // opponent losing ends the game as Won here; the player losing is ended as Lost by the
            // check that follows.
            if (Episode.EpisodeType == EpisodeType.Multiplayer && !Episode.OpponentIsAI)
            {
                DiedCharacterDetailsSignal.Dispatch(diedCharacter.IsPlayerCharacter, diedCharacter.Character.Name);
                // Healths are written back here, and the player-loss check below writes them back
                // again and dispatches Lost.
                if (diedCharacter == InGameCharacters.PlayerHero || CharacterNumber.PlayerCharacterCount <= 0)
                {
                    OverrideCharacterHealths();
                }
                else if (diedCharacter == InGameCharacters.OpponentHero || CharacterNumber.OpponentCharacterCount <= 0)
                {
                    OverrideCharacterHealths();
                    // Tells the multiplayer service the match has ended before the local Won
                    // result is dispatched.
                    MultiplayerService.GameEndSignal.Dispatch(true);
                    StopAllCharacters();
                    EndGameSignal.Dispatch(EndGameType.Won);
                }

            }
            // Holds in every episode type: the player hero dying or the player's count reaching
            // zero is a loss.
            if (diedCharacter == InGameCharacters.PlayerHero || CharacterNumber.PlayerCharacterCount <= 0)
            {
                OverrideCharacterHealths();
                StopAllCharacters();
                EndGameSignal.Dispatch(EndGameType.Lost);
            }
            else if (Episode.EpisodeType == EpisodeType.Multiplayer && Episode.OpponentIsAI)
            {

                // Against an AI in multiplayer, the opponent count reaching zero or the opponent
                // hero dying wins, as the player's hero dying loses.
                if (CharacterNumber.OpponentCharacterCount <= 0 || (
                    diedCharacter == InGameCharacters.OpponentHero
                   
                    ))
                {
                    OverrideCharacterHealths();
                    StopAllCharacters();
                    EndGameSignal.Dispatch(EndGameType.Won);
                }
            }
            else if (Episode.EpisodeType != EpisodeType.Multiplayer && CharacterNumber.OpponentCharacterCount <= 0)
            {


                OverrideCharacterHealths();
                StartCoroutine(StopAllCharacters());
                EndGameSignal.Dispatch(EndGameType.Won);
            }
        }
        public IEnumerator StopAllCharacters()
        {
            yield return new WaitForSeconds(2f);
        }
        /// <summary>
        /// The battle ends once, whatever ended it: deaths after the end are no longer counted.
        /// </summary>
        void OnEndGame(EndGameType type)
        {
            CharacterDiedSignal.RemoveListener(OnCharacterDeath);
        }
        /// <summary>
        /// Only the player's characters are written back; opponent characters are left as they are.
        /// OnCharacterDeath calls this before each EndGameSignal dispatch, so the new values are in
        /// place when that signal's listeners run.
        /// </summary>
        void OverrideCharacterHealths() // Overriding the stored health with the in-game health
        {
            foreach (var character in Player.Characters)
            {
                character.CurrentHealth = character.InGameHealth;
            }
        }
        void HideLanes(ActionLaneView selectedLane)
        {
        }
        /// <summary>
        /// After one second of scaled time, shows the given lane again.
        /// </summary>
        public IEnumerator SetLaneTimer(ActionLaneView selectedLane)
        {
            yield return new WaitForSeconds(1f);
            selectedLane.gameObject.SetActive(true);
        }
        /// <summary>
        /// ResetEntryPointUI first returns both entry points to their reset scale, then only the
        /// active one is scaled larger, so exactly one slot stands out. It also advances the
        /// tutorial when needed and stores the entry point that OnLaneSelect charges mana for and
        /// empties.
        /// </summary>
        void ShowLanes(EntryPointView activeEntryPoint)
        {
            ResetEntryPointUI();
            activeEntryPoint.transform.scaleTo(0.2f, 1.1f, false);
            CheckForTutorial();

            GameplayView.ActiveEntrypoint = activeEntryPoint;
            foreach (GameObject laneGO in GameplayView.Lanes)
            {
                laneGO.SetActive(true);
            }
        }
        void OnLaneSelect(ActionLaneView selectedLane , bool frontLane)
        {
            // A drop against a human opponent is ignored until the service is ready, so no unit is
            // spawned before the other side can be told about it.
            if(Episode.EpisodeType == EpisodeType.Multiplayer && !MultiplayerService.IsReady && !Episode.OpponentIsAI)
            {
                return;
            }
            if (GameplayView.ToBeDeployedPlayerUnit != null)
            {
                // Strong units cannot go in the front lane. A unit with influenced health 260 and
                // attack 20 meets the health limit, so a front-lane drop returns here while a
                // back-lane drop goes on; health 200 with attack 30 may go in either lane.
                if (GameplayView.ToBeDeployedPlayerUnit.GetInfluencedHealth() >= 250 || GameplayView.ToBeDeployedPlayerUnit.GetInfluencedAttack() >= 35)
                {
                    if(frontLane==true)
                    return;
                }
            }

            // The tutorial and entry-point reset run only after both guards pass, so a rejected
            // drop keeps the tutorial state as it was.
            ResetTutorialGameObjects();
            ResetEntryPointUI();
            if (GameplayView.ToBeDeployedPlayerUnit != null)
            {
                // Any multiplayer match with a ready service announces the spawn by unit name and
                // lane number.
                if (Episode.EpisodeType == EpisodeType.Multiplayer && MultiplayerService.IsReady)
                {
                    MultiplayerService.CharacterSpawnedSignal.Dispatch(GameplayView.ToBeDeployedPlayerUnit.name, selectedLane.LaneNumber);
                }
                
                // The cost comes from the character held by ActiveEntrypoint, so ShowLanes must
                // have run first. For example, a mana bar at 8 and a unit costing 3 leaves 5.
                GameplayView.ManaBar.value -= GameplayView.ActiveEntrypoint.Character.Character.RequiredMana();
                SpawnCharacter(GameplayView.ToBeDeployedPlayerUnit, selectedLane.SpawnPoint, (int)selectedLane.LaneNumber);
                // Clearing the pending unit and emptying the entry point stops the same unit from
                // being deployed twice; the deployable units are then recalculated from the
                // now-empty slot.
                GameplayView.ToBeDeployedPlayerUnit = null;
                GameplayView.ActiveEntrypoint.IsEmpty = true;
                GameplayView.ActiveEntrypoint.Character = null;
                GameUtility.DisplayPlayerDeployableUnits(GameplayView.PlayerEntryPoints, GameplayView.PlayerCharacters);
                HideLanesSignal.Dispatch(selectedLane);
                GameplayView.DisableUI();
            }
        }
        

        /// <summary>
        /// Handler for SpawnCharacterSignal, which passes the name, lane and side on to
        /// SpawnReceivedCharacter.
        /// </summary>
        void SpawnMultiplayerCharacter(string characterName , int laneNumber , bool isPlayerCharacter=true)
        {
            SpawnReceivedCharacter(characterName, laneNumber, isPlayerCharacter);

        }
        
        void SpawnReceivedCharacter(string characterName, int laneNumber, bool isPlayerCharacter)
        {
            CharacterView selectedCharacter = new CharacterView();
            if (isPlayerCharacter)
            {
         
                foreach (var unit in GameplayView.PlayerEntryPoints)
                {
                    if (unit.Character.name == characterName)
                    {
                        selectedCharacter = unit.Character;
                    }
                }
            }
            else
            {
               
                // Opponent characters are matched on Character.Name. Lane 1 uses the first
                // opponent spawn position and any other lane number uses the second, so lane 2
                // maps to index 1.
                selectedCharacter = GameplayView.OpponentCharacters.Find(c => c.Character.Name == characterName);
                Transform spawnPoint;
                if (laneNumber == 1)
                {
                    spawnPoint = GameplayView.OpponentSpawnPositions[0];
                }
                else
                {
                    spawnPoint = GameplayView.OpponentSpawnPositions[1];
                }
                SpawnCharacter(selectedCharacter, spawnPoint, laneNumber, isPlayerCharacter);
            }
         
           

        }
        /// <summary>
        /// Shared by local drops and received opponent spawns. It deploys the character at the
        /// spawn point and registers it in the alive list, the side's list and the side's deck
        /// scroll view.
        /// </summary>
        void SpawnCharacter(CharacterView character, Transform spawnPoint, int laneNumber, bool isPlayerCharacter = true)
        {
            GameplayView.DeployCharacterSignal.Dispatch(character, spawnPoint);
            InGameCharacters.AliveCharacters.Add(character);

            if (isPlayerCharacter)
            {
                GameplayView.PlayerDeckScrollView.AddCharacter(character);
                InGameCharacters.PlayerCharacters.Add(character);
              
            }
            else
            {
                GameplayView.OpponentDeckScrollView.AddCharacter(character);
                InGameCharacters.OpponentCharacters.Add(character);
            }

            character.CharacterPositionType = CharacterPositionType.DropZone;
            // Stored after the deploy dispatch, so the default rotation is whatever rotation the
            // character has once it is deployed.
            character.DefaultRotation = character.transform.rotation;

            // Lane 1 goes to LaneOne and every other number to LaneTwo.
            if (laneNumber == 1)
            {
                InGameCharacters.LaneOneCharacters.Add(character);
                character.CurrentLane = GameLane.LaneOne;
            }
            else
            {
                InGameCharacters.LaneTwoCharacters.Add(character);
                character.CurrentLane = GameLane.LaneTwo;
            }
        }
        /// <summary>
        /// The first player character whose GameObject name is among the hero cards becomes the
        /// hero. It is deployed at its own spawn position in the Hero lane, is added to neither
        /// lane list, and sets PlayerUnitDeployed. If no character matches, no hero is placed or
        /// recorded here.
        /// </summary>
        void SetPlayerHero()
        {
           List<string> HeroCards = CharacterCollectionsService.GetAllAvailableHeroCards(characterCollection);

            CharacterView playerHero;
            if (
                (playerHero = GameplayView.PlayerCharacters.Find(
                    c =>HeroCards.Contains(c.name)
                               )) != null)
            {
                playerHero.CurrentLane = GameLane.Hero;
                GameplayView.DeployCharacterSignal.Dispatch(playerHero, GameplayView.PlayerHeroSpawnPosition);
                GameplayView.PlayerDeckScrollView.AddCharacter(playerHero);
                playerHero.CharacterPositionType = CharacterPositionType.DropZone;
                InGameCharacters.AliveCharacters.Add(playerHero);
                InGameCharacters.PlayerCharacters.Add(playerHero);
                GameplayView.PlayerUnitDeployed = true;
                InGameCharacters.PlayerHero = playerHero;
                Debug.Log("Player 1 hero set.");
            }
        }
        /// <summary>
        /// Same as SetPlayerHero for the opponent side, matched against the same hero card list
        /// from the injected collection; it does not set PlayerUnitDeployed.
        /// </summary>
        void SetOpponentHero()
        {
            List<string> HeroCards = CharacterCollectionsService.GetAllAvailableHeroCards(characterCollection);


            CharacterView opponentHero;
            if (
                (opponentHero = GameplayView.OpponentCharacters.Find(
                    c => HeroCards.Contains(c.name)
                               )) != null)
            {
                opponentHero.CurrentLane = GameLane.Hero;
                GameplayView.DeployCharacterSignal.Dispatch(opponentHero, GameplayView.OpponentHeroSpawnPosition);
                GameplayView.OpponentDeckScrollView.AddCharacter(opponentHero);
                opponentHero.CharacterPositionType = CharacterPositionType.DropZone;
                InGameCharacters.AliveCharacters.Add(opponentHero);
                InGameCharacters.OpponentCharacters.Add(opponentHero);
                InGameCharacters.OpponentHero = opponentHero;
                Debug.Log("Player 2 hero set.");
            }
        }

        /// <summary>
        /// Makes every player entry point's deploy button non-interactable; OnLaneSelect reaches
        /// the same state through GameplayView.DisableUI after each deployment.
        /// </summary>
        void DisableUI()
        {
            foreach (EntryPointView entryPoint in GameplayView.PlayerEntryPoints)
            {
                entryPoint.DeployCharacterButton.interactable = false;
        }
    }
        void OnPlayerReady()
        {
            StartCoroutine(CheckForMultiplayerService());
        }

        /// <summary>
        /// Against a human opponent in multiplayer, or in a match flagged as PVP, it polls once per
        /// frame until the service is ready; an AI opponent starts at once.
        /// </summary>
        IEnumerator CheckForMultiplayerService()
        {
            if (Episode.OpponentIsAI == false)
            {
                if (Episode.EpisodeType == EpisodeType.Multiplayer || GameplayView.IsPVPMatch == true)
                {
                    while (!MultiplayerService.IsReady)
                    {
                        yield return null;
                    }
                }
            }
            
            CheckForTutorial();
            GameplayView.StartGame();
            // A human opponent casts its own spells; only an AI's are cast here.
            if (Episode.OpponentIsAI || Episode.EpisodeType != EpisodeType.Multiplayer)
            {
                // The AI's spells are cast at the ten-second cadence of AIDeploySpells.
                DeployOpponentSpells();
            }
            Debug.Log("-> Game is starting.");
        }

        /// <summary>
        /// The spell tutorial appears only after the shop tutorial is done. It is marked complete
        /// as soon as it is shown, so it appears once even if the player never finishes it.
        /// </summary>
        void CheckForShopFlow()
        {
            if (TutorialData.MainMenu_Shop.IsCompleted && !TutorialData.SpellSelectionAndDeployMent.IsCompleted)
            {
                SpellFlow1();
            }
        }
        void SpellFlow1()
        {
            foreach (GameObject go in GameplayView.SpellTutorialStep)
            {
                go.SetActive(true);
            }
            TutorialData.SpellSelectionAndDeployMent.IsCompleted = true;
        }
        /// <summary>
        /// Called when the game starts and each time lanes are shown, and each call moves one step.
        /// Step 0 runs TutorialStep0 and sets the step to 1, the next call runs TutorialStep1 and
        /// sets it to 2, and the call after that marks the tutorial complete. The spell tutorial
        /// check runs before the completion check, so it does not depend on this tutorial.
        /// </summary>
        void CheckForTutorial()
        {
            CheckForShopFlow();
            if (TutorialData.MainMenu_Map_GamePlay.IsCompleted) return;
            switch (TutorialData.MainMenu_Map_GamePlay.GameTutorialStep)
            {
                case 0:
                    TutorialStep0();
                    break;
                case 1:
                    TutorialStep1();
                    break;
                default:
                    TutorialData.MainMenu_Map_GamePlay.IsCompleted = true;
                    break;
            }
        }
        /// <summary>
        /// Swaps the step 0 objects for the step 1 objects.
        /// </summary>
        void TutorialStep1()
        {
            TutorialData.MainMenu_Map_GamePlay.GameTutorialStep++;
            foreach (GameObject go in GameplayView.TutorialStep0)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in GameplayView.TutorialStep1)
            {
                go.SetActive(true);
                // Each object shown uses up one remaining step. For example, with 3 remaining,
                // showing two step 0 objects leaves 1 and one step 1 object leaves 0, which
                // completes the tutorial.
                if (--TutorialData.MainMenu_Map_GamePlay.NumberOfStepsRemaining <= 0)
                {
                    TutorialData.MainMenu_Map_GamePlay.IsCompleted = true;
                }
                // The pause is set inside the loop, so an empty step list neither pauses the game
                // nor uses up steps. ResetTutorialGameObjects sets timeScale back to 1.
                Time.timeScale = 0;
            }
        }
        void TutorialStep0()
        {
            TutorialData.MainMenu_Map_GamePlay.GameTutorialStep++;

            // Everything the player can interact with is hidden first, so that only the tutorial
            // objects remain usable while the game is paused.
            foreach (GameObject go in GameplayView.AllInteractibleGameObjects)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in GameplayView.TutorialStep0)
            {
                go.SetActive(true);
                if (--TutorialData.MainMenu_Map_GamePlay.NumberOfStepsRemaining <= 0)
                {
                    TutorialData.MainMenu_Map_GamePlay.IsCompleted = true;
                }
                Time.timeScale = 0;
            }
        }
        /// <summary>
        /// Reverses every tutorial step: it hides all three tutorial groups, shows the interactive
        /// objects again and resumes time. It runs on each accepted lane drop and when
        /// SpellTutorialStep0CompletedSignal fires.
        /// </summary>
        public void ResetTutorialGameObjects()
        {
            foreach (GameObject go in GameplayView.TutorialStep0)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in GameplayView.TutorialStep1)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in GameplayView.SpellTutorialStep)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in GameplayView.AllInteractibleGameObjects)
            {
                go.SetActive(true);
            }
            Time.timeScale = 1;
        }
        void OnCharacterInstantiation()
        {
            // Non-multiplayer episodes start the older AI here; multiplayer AI opponents were
            // started in OnRegister.
            if(Episode.EpisodeType != EpisodeType.Multiplayer)
            {
                InitializeAISignal.Dispatch(GameplayView);
            }
         
            SetPlayerHero();
            // IsPVPMatch is set only for multiplayer episodes, so an opponent hero is placed only
            // there.
            if(GameplayView.IsPVPMatch == true)
            {
                SetOpponentHero();
            }
            GameUtility.DisplayPlayerDeployableUnits(GameplayView.PlayerEntryPoints, GameplayView.PlayerCharacters);
            if (Episode.EpisodeType == EpisodeType.Multiplayer)
            {

            }
            else
            {
                // Only non-multiplayer episodes fill the opponent entry points here.
                GameUtility.SetOpponentUnits(GameplayView.OpponentEntryPoints, GameplayView.OpponentCharacters);
            }
        }

        /// <summary>
        /// Only the end of the player's turn refreshes which units can be deployed and lowers the
        /// player characters' turn counts.
        /// </summary>
        void OnTurnEnd(EndTurnType type)
        {
            if (type == EndTurnType.Player)
            {
                GameUtility.DisplayPlayerDeployableUnits(GameplayView.PlayerEntryPoints, GameplayView.PlayerCharacters);
                GameUtility.LowerTurnCountsAndResetAttackState(GameplayView.PlayerCharacters);
            }
        }

        /// <summary>
        /// Resets exactly the first two player entry points, so the view needs at least two of
        /// them.
        /// </summary>
        void ResetEntryPointUI()
        {
            GameplayView.PlayerEntryPoints[0].transform.scaleTo(0.1f, 1f, false);
            GameplayView.PlayerEntryPoints[1].transform.scaleTo(0.1f, 1f, false);
        }
    }
}
