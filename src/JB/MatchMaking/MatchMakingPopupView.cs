/*
 * Shows the matchmaking popup once spells are chosen in a multiplayer episode, and starts the
 * match. OnSpellSelection, raised through SpellsSelectedSignal, uploads the active deck, adds each
 * available hero card the player lacks, and starts StartSimulation. When no arena levels remain,
 * it asks for real-time matchmaking and loads the game scene only after
 * RTMatchMakingResponseReceivedSignal arrives. Otherwise it waits a random delay and loads the
 * scene itself, showing the loading panel during the load.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.mediation.impl;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Newtonsoft.Json;

namespace WelraVia.JB.MatchMaking
{

    [Mediates(typeof(MatchMakingPopupView))]
    public class MatchMakingPopupMediator : Mediator
    {
        private bool InProgress = false;
        [Inject]
        public MatchMakingPopupView MatchMakingPopupView { get; set; }

        [Inject]
        public SpellsSelectedSignal SpellsSelectedSignal { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public Welravia.Analytics.SendAnalyticsSignal SendAnalyticsSignal { get; set; }

        [Inject]
        public Welravia.Modules.DataSync.SendActiveDeckSignal SendActiveDeckSignal { get; set; }

        [Inject]
        public Welravia.Modules.RT.RTMatchMakingSignal RTMatchMakingSignal { get; set; }

        [Inject]
        public WelraVia.JB.Collection.IActiveCharacterCollection ActiveCharacterCollection { get; set; }

        [Inject]
        public WelraVia.JB.Collection.ICharacterCollectionsService CharacterCollectionsService { get; set; }

        [Inject]
        public WelraVia.JB.Collection.ICharacterCollection characterCollection { get; set; }

        [Inject]
        public SetNewMultiplayerBattleSignal SetNewMultiplayerBattleSignal { get; set; }

        [Inject]
        public Welravia.Modules.RT.RTMatchMakingResponseReceivedSignal RTMatchMakingResponseReceivedSignal { get; set; }

        [Inject]
        public WelraVia.JB.Arena.IArena Arena { get; set; }

        [Inject]
        public WelraVia.JB.Episodes.IEpisode Episode { get; set; }

        public override void OnRegister()
        {
            MatchMakingPopupView.Initialize();
            MatchMakingPopupView.CloseClickedSignal.AddListener(OnPopupBackClick);
            SpellsSelectedSignal.AddListener(OnSpellSelection);
            RTMatchMakingResponseReceivedSignal.AddListener(OnMatchMakingResponse);
        }

        private void OnMatchMakingResponse()
        {
            SendAnalyticsSignal.Dispatch(new Welravia.Analytics.Models.EventHit("Game ", "PVP game started", "GameEvent"));
            Application.LoadLevelAsync("Game 01");
        }

        /// <summary>
        /// Removes the three listeners added in OnRegister.
        /// </summary>
        public override void OnRemove()
        {
            SpellsSelectedSignal.RemoveListener(OnSpellSelection);
            RTMatchMakingResponseReceivedSignal.RemoveListener(OnMatchMakingResponse);
            MatchMakingPopupView.CloseClickedSignal.RemoveListener(OnPopupBackClick);
        }


        private void OnSpellSelection()
        {
            // SpellsSelectedSignal is raised for every episode type, so anything other than a
            // multiplayer episode is ignored here.
            if (Episode.EpisodeType != WelraVia.JB.Episodes.EpisodeType.Multiplayer)
            {
                return;
            }

            MatchMakingPopupView.Show();
            SendActiveDeckSignal.Dispatch();

            List<string> HeroCards = CharacterCollectionsService.GetAllAvailableHeroCards(characterCollection);
            for (int i = 0; i < HeroCards.Count; i++)
            {
                // Ownership is tested by substring: a hero card counts as owned when its name
                // contains some player character's name, and only cards with no such match are
                // added from the active collection.
                if (!Player.Characters.Exists(c => HeroCards[i].Contains(c.Name)))
                {
                    Player.AddCharacter(ActiveCharacterCollection.GetCharacter(HeroCards[i]));
                }
            }

            StartCoroutine("StartSimulation");
        }

        public IEnumerator StartSimulation()
        {
            if (Arena.NumberOfLevelsRemaining <= 0)
            {
                // On this real-time path the scene is loaded by OnMatchMakingResponse, not by this
                // coroutine.
                RTMatchMakingSignal.Dispatch();
            }
            else
            {
                // Random.Range with int arguments excludes the upper bound, so the wait is a whole
                // 1, 2, 3 or 4 seconds before the scene load starts.
                yield return new WaitForSeconds(UnityEngine.Random.Range(1, 5));
                AsyncOperation op = Application.LoadLevelAsync("Game 01");
                SendAnalyticsSignal.Dispatch(new Welravia.Analytics.Models.EventHit("Game ", "PVP simulation game started", "GameEvent"));
                StartCoroutine(ProcessOperation(op));
            }
            yield return null;
        }

        public void OnPopupBackClick()
        {
            MatchMakingPopupView.Hide();
        }

        private IEnumerator ProcessOperation(AsyncOperation asyncOperation)
        {
            InProgress = true;
            MatchMakingPopupView.LoadingPanel.SetActive(true);
            // Polls once per frame until load progress reaches 0.98, keeping the loading panel
            // shown the whole time.
            while (asyncOperation.progress < 0.98f)
            {
                yield return null;
            }
            InProgress = false;
            MatchMakingPopupView.LoadingPanel.SetActive(false);
        }


    }

    /// <summary>
    /// Adds the loading panel that ProcessOperation shows while the game scene loads.
    /// </summary>
    public class MatchMakingPopupView : PopupView
    {
        public GameObject LoadingPanel;
    }
}
