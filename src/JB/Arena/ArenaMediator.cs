/*
 * Runs the arena screen: it fills the view with currencies, the current episode and its opponents,
 * and reacts to the view's buttons. Play records the episode and opens deck selection. A spell
 * selection received while the view is active loads the game scene, counts the arena start in
 * PlayerPrefs and sends analytics. Each listener added in OnRegister is removed in OnRemove.
 */
using strange.extensions.command.impl;
using strange.extensions.mediation.impl;
using UnityEngine;
using WelraVia.JB.Deck;
using WelraVia.JB.MatchMaking;
using WelraVia.JB.Collection;
using Welravia.Analytics;
using Welravia.Analytics.Models;
using System.Collections;
using WelraVia.JB.Map;
using WelraVia.JB.Episodes;
using System.Collections.Generic;
using semusi;

namespace WelraVia.JB.Arena
{
	[Mediates(typeof(ArenaView))]
    public class ArenaMediator : Mediator
    {
        [Inject]
        public ArenaView ArenaView { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public IEpisode Episode { get; set; }

        [Inject]
        public LoadEpisodeSignal LoadEpisodeSignal { get; set; }

        [Inject]
        public LoadActiveGameSignal LoadActiveGameSignal { get; set; }

        [Inject]
        public IEpisodeService EpisodeService { get; set; }

        [Inject]
        public IArena Arena { get; set; }

        [Inject]
        public SendAnalyticsSignal SendAnalyticsSignal { get; set; }
        
        [Inject]
        public UpdateEpisodeSignal UpdateEpisodeSignal { get; set; }


        [Inject]
        public ShowDeckSelectionPopupSignal ShowDeckSelectionPopupSignal { get; set; }

        [Inject]
        public IActiveCharacterCollection ActiveCharacterCollection { get; set; }

        [Inject]
        public IActiveSpellCollection ActiveSpellCollection { get; set; }

        [Inject]
        public SetActiveCollectionSignal SetActiveCollectionSignal { get; set; }

        [Inject]
        public SetActiveSpellCollectionSignal SetActiveSpellCollectionSignal { get; set; }


        [Inject]
        public SetLeftCountSignal SetLeftCountSignal { get; set; }


        private bool InProgress;

        [Inject]
        public SpellsSelectedSignal SpellsSelectedSignal { get; set; }

        private bool IsFirstTime = true;


        public override void OnRegister()
        {
            ArenaView.Initialize();

            ArenaView.Coins.text = Player.Consumables["Coin"].ToString();

            ArenaView.HonorPoints.text = Player.Consumables["HonorPoint"].ToString();

            // Arena.CurrentLevel serves as the episode name: it is shown as the title and used for
            // the episode lookups below.
            ArenaView.ArenaEpisodeName.text = Arena.CurrentLevel;

            // Episode must be set before SetLevelCharacters, which reads its OpponentCharacters.
            ArenaView.Episode = EpisodeService.GetEpisode(Arena.CurrentLevel);

            // The episode's "Coin" reward, 0 when it has none.
            ArenaView.RewardCoins.text = (EpisodeService.GetEpisode(Arena.CurrentLevel).Rewards.Find(r => r.Name == "Coin")?.Count ?? 0).ToString();

            ArenaView.SetLevelCharacters();

            ArenaView.PlayClickedSignal.AddListener(OnPlayClick);

            ArenaView.BackClickedSignal.AddListener(OnBackClick);

            ArenaView.DeckEmptyOkClickedSignal.AddListener(OnGoToDeckClick);

            ArenaView.CloseClickedSignal.AddListener(OnCloseClick);

            ArenaView.ChallengeClickedSignal.AddListener(OnChallengeClick);

            // Hands the current active character and spell collections to the listeners of these
            // singleton signals.
            SetActiveCollectionSignal.Dispatch(ActiveCharacterCollection);

            SetActiveSpellCollectionSignal.Dispatch(ActiveSpellCollection);

            // Spell selections of other modes reach this listener too; IsFirstTime stops a second scene load.
            SpellsSelectedSignal.AddListener(OnSpellSelection);          

            // With no levels left, the multiplayer-unlocked popup opens each time this mediator
            // registers.
            if (Arena.NumberOfLevelsRemaining <= 0)
            {
                ArenaView.MultiplayerUnlockedPopup.SetActive(true);
            }

        }

        private void OnSpellSelection()
        {
            // Only a selection made while the arena popup is open starts an arena game.
            if (IsFirstTime && ArenaView.gameObject.activeInHierarchy)
            {
                // The counter persists across sessions and rises once per arena start. From the
                // tenth start on, every start tags the event again: a stored 9 becomes 10 and
                // tags, then 10 becomes 11 and tags again.
                int arenaPlayed = PlayerPrefs.GetInt("ArenaPlayed", 0);
                arenaPlayed++;
                PlayerPrefs.SetInt("ArenaPlayed", arenaPlayed);
                if (arenaPlayed >= 10)
                {
                    Dictionary<string, string> valuemap = new Dictionary<string, string>();
                    valuemap["PlayerId"] = SystemInfo.deviceUniqueIdentifier;
                    appICE.tagEvent("ArenaMatchesPlayed", valuemap);
                }

                // Cleared before the load starts, so a second spell selection while the scene
                // loads cannot start another one.
                IsFirstTime = false;
                AsyncOperation asyncOperation = Application.LoadLevelAsync("Game 01");
                SendAnalyticsSignal.Dispatch(new EventHit("Game ", "Arena Game Started", "GameEvent", 1));
            }
        }

        void OnGoToDeckClick()
        {
             Application.LoadLevelAsync("Deck");
        }

        void OnCloseClick()
        {
            ArenaView.DeckEmptyPopup.SetActive(false);
        }

        /// <summary>
        /// Mirrors OnRegister's subscriptions. SpellsSelectedSignal is injected rather than created
        /// by the view, so this removal is what detaches the mediator from it.
        /// </summary>
        public override void OnRemove()
        {
            ArenaView.PlayClickedSignal.RemoveListener(OnPlayClick);

            ArenaView.ChallengeClickedSignal.RemoveListener(OnChallengeClick);

            ArenaView.BackClickedSignal.RemoveListener(OnBackClick);

            ArenaView.DeckEmptyOkClickedSignal.RemoveListener(OnGoToDeckClick);

            ArenaView.CloseClickedSignal.RemoveListener(OnCloseClick);

            SpellsSelectedSignal.RemoveListener(OnSpellSelection);
            
        }

        public void Update()
        {
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // Escape first closes any open dialog popups, and only a press with none open
                    // leaves for MainMenu. With one popup open, the first press closes it and the
                    // second leaves.
                    bool allInactive = true;
                    foreach (var item in ArenaView.DialogPopups)
                    {
                        if (item.activeInHierarchy)
                        {
                            item.SetActive(false);
                            allInactive = false;
                        }
                    }
                    if (allInactive)
                    {
                        Application.LoadLevelAsync("MainMenu");
                    }
                }
            }
        }

        void OnChallengeClick()
        {
            // Loads MatchMaking synchronously, unlike the other scene changes here.
            Application.LoadLevel("MatchMaking");
        }

        /// <summary>
        /// Records the chosen episode and opens deck selection; the game scene loads only later,
        /// from OnSpellSelection.
        /// </summary>
        void OnPlayClick(Episode episode)
        {
            UpdateEpisodeSignal.Dispatch(episode.Name);
            ShowDeckSelectionPopupSignal.Dispatch();
            // Sends 5 minus the player's character count, for example 2 for 3 characters; above 5
            // characters the value goes negative.
            SetLeftCountSignal.Dispatch(5 - Player.Characters.Count);
        }

        public void OnBackClick()
        {
            ArenaView.gameObject.SetActive(false);
        }

        /// <summary>
        /// Coroutine that shows LoadingPanel and sets InProgress while the given load runs. It
        /// polls once per frame until progress reaches 0.98, then hides the panel and clears the
        /// flag.
        /// </summary>
        IEnumerator ProcessOperation(AsyncOperation asyncOperation)
        {
            InProgress = true;

            ArenaView.LoadingPanel.SetActive(true);

            while (asyncOperation.progress < 0.98f)
            {
                yield return null;
            }

            InProgress = false;

            ArenaView.LoadingPanel.SetActive(false);
        }
    }
}
