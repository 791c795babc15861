/*
 * Drives the end-of-match popup. ShowMissionOutroPopupSignal fills it with a win or loss result,
 * and the view's clicks route through OnClick to replay the scene, continue to the next scene or
 * request a rewarded ad. A win keeps Continue locked until the reward is revealed. A loss unlocks
 * it at once and updates a per-level loss counter kept in PlayerPrefs. A successful ad reward
 * comes back through a static handler that finds the live mediator and grants either coins or,
 * rarely, a new character. Continue starts an async scene load and shows a loading panel until the
 * load nearly finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Welravia.Analytics;
using Welravia.Analytics.Models;
using Welravia.RewardedMoments.Service;
using Welravia.RewardedMoments.Signals;
using WelraVia.Atlas;
using WelraVia.JB.Collection;
using WelraVia.JB.Deck;
using WelraVia.JB.Episodes;
using JalbeTec.Plugin.Android;
using JalbeTec.Singleton;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Game
{
    [Mediates(typeof(MissionOutroPopupView))]
    public class MissionOutroPopupMediator : Mediator
    {
        [Inject] public MissionOutroPopupView MissionOutroPopupView { get; set; }
        [Inject] public ShowInputBlockerPopupSignal ShowInputBlockerPopupSignal { get; set; }
        [Inject] public HideInputBlockerPopupSignal HideInputBlockerPopupSignal { get; set; }
        [Inject] public ShowMissionOutroPopupSignal ShowMissionOutroPopupSignal { get; set; }
        [Inject] public IContentService ContentService { get; set; }
        [Inject] public StartGameSignal StartGameSignal { get; set; }
        [Inject] public ContinueBeyondGameSignal ContinueBeyondGameSignal { get; set; }

        [Inject] public IEpisode Episode { get; set; }
        [Inject] public IActiveCharacterCollection ActiveCharacterCollection { get; set; }
        [Inject] public IActiveSpellCollection ActiveSpellCollection { get; set; }
        [Inject] public ISpellCollection SpellCollection { get; set; }
        [Inject] public ICharacterCollection CharacterCollection { get; set; }
        [Inject] public IConfiguration Configuration { get; set; }
        [Inject] public RewardService RewardService { get; set; }
        [Inject] public EarnRewardSignal EarnRewardSignal { get; set; }
        [Inject] public RewardEarnSuccessSignal RewardEarnSuccessSignal { get; set; }
        [Inject] public UpdatePlayerConsumablesSignal UpdatePlayerConsumablesSignal { get; set; }
        [Inject] public SendAnalyticsSignal SendAnalyticsSignal { get; set; }
        [Inject] public IPlayer Player { get; set; }
        /// <summary>
        /// Result passed to ShowMissionOutroPopup and read later by Continue, both for the signal
        /// and for the analytics text.
        /// </summary>
        private bool Won { get; set; }
        private bool InProgress { get; set; }

        /// <summary>
        /// Location tag sent with EarnRewardSignal and checked on RewardEarnSuccessSignal, so this
        /// popup handles only the ad rewards it requested itself.
        /// </summary>
        private static readonly string WinLoss = "Game_Over";

        public override void OnRegister()
        {
            MissionOutroPopupView.Initialize();
            // The ad bonus image and number stay hidden until GiveRandomReward picks a coin
            // reward.
            MissionOutroPopupView.AdRewardBonusImage.gameObject.SetActive(false);
            MissionOutroPopupView.AdRewardBonusNumber.gameObject.SetActive(false);
            MissionOutroPopupView.ClickSignal.AddListener(OnClick);
            ShowMissionOutroPopupSignal.AddListener(ShowMissionOutroPopup);
            MissionOutroPopupView.RevealRewardSignal.AddListener(OnRewardReveal);

            // The handler is static, so removing it in OnRemove matches the same method whatever
            // the instance.
            RewardEarnSuccessSignal.AddListener(OnAdRewardSuccess);
        }

        /// <summary>
        /// Static, so it has no instance of its own; it finds the mediator in the scene with
        /// FindObjectOfType to grant the reward, reports the completed video through the Android
        /// service singleton, and ignores rewards for any other location.
        /// </summary>
        private static void OnAdRewardSuccess(String gameLocation)
        {
            if (gameLocation == WinLoss)
            {
                var missionMediator = FindObjectOfType<MissionOutroPopupMediator>();
                missionMediator.GiveRandomReward();
                var service = GenericSingleton<AndroidService>.agent;
                service.adjust.TrackAdjustEvent("WatchVideoAdReward");
            }
        }

        private void GiveRandomReward()
        {

            // Random.Range with ints excludes the upper bound, so quantity is 50 to 149; only 130,
            // 65 and 90 try the character branch, 3 of the 100 possible values.
            var item = "Coin";
            var quantity = UnityEngine.Random.Range(50, 150);

            bool unlockAndSetNewCharacter = false;
            if (quantity == 130 || quantity == 65 || quantity == 90)
            {

                // Unlocks the first character, in CharacterCollection's enumeration order, that
                // isn't yet active, shows it as a card in place of the coin bonus, and stops. If
                // every character is already active the flag stays false and the coins below are
                // given instead, so a roll of 90 then grants 90 coins.
                foreach (var character in CharacterCollection)
                {
                    if (!ActiveCharacterCollection.ContainsKey(character.Key))
                    {
                        ActiveCharacterCollection.Add(character.Key, character.Value);
                        MissionOutroPopupView.AdRewardBonusImage.gameObject.SetActive(false);
                        MissionOutroPopupView.AdRewardBonusNumber.gameObject.SetActive(false);
                        MissionOutroPopupView.CardReward.SetActive(true);
                        MissionOutroPopupView.cardNameText.text = character.Key;
                        MissionOutroPopupView.cardIcon.sprite = AtlasManager.GetInstance().GetSprite("Shop", character.Key);
                        unlockAndSetNewCharacter = true;
                        break;
                    }

                }
             }

            // Coin path: the rolled quantity is both shown and credited, so a roll of 120 shows
            // 120 and adds 120 coins.
            if (unlockAndSetNewCharacter == false)
            {
                MissionOutroPopupView.CardReward.SetActive(false);
                MissionOutroPopupView.AdRewardBonusImage.sprite = Resources.Load<Sprite>("JB/PotionPackSprites/" + item);
                MissionOutroPopupView.AdRewardBonusNumber.text = quantity.ToString();

                MissionOutroPopupView.AdRewardBonusImage.gameObject.SetActive(true);
                MissionOutroPopupView.AdRewardBonusNumber.gameObject.SetActive(true);

                // Consumables are dispatched as a name-to-amount map, here with a single Coin
                // entry.
                var currencies = new Dictionary<string, int> { { item, quantity } };
                UpdatePlayerConsumablesSignal.Dispatch(currencies);
                Debug.Log("ad bonus reward sucessful in win/loss popup");
            }
            // Sent on both the card path and the coin path.
            var eventHit = new EventHit("AdUser", "Win/Loss Popup reward video completed, player rewarded", "AdEvent");
            SendAnalyticsSignal.Dispatch(eventHit);
        }

        private void OnRewardReveal()
        {
            // Hides the reveal cover and enables Continue, which the view disabled in Initialize.
            MissionOutroPopupView.RevealReward.SetActive(false);
            MissionOutroPopupView.ContinueButton.interactable = true;
        }

        public override void OnRemove()
        {
            MissionOutroPopupView.ClickSignal.RemoveListener(OnClick);
            MissionOutroPopupView.RevealRewardSignal.RemoveListener(OnRewardReveal);
            ShowMissionOutroPopupSignal.RemoveListener(ShowMissionOutroPopup);

            RewardEarnSuccessSignal.RemoveListener(OnAdRewardSuccess);
        }

        private void OnClick(MissionOutroPopupClickType type)
        {
            switch (type)
            {
                case MissionOutroPopupClickType.Replay:
                    Replay();
                    break;

                case MissionOutroPopupClickType.Continue:
                    Continue();
                    break;

                // AdBonus only requests an ad; the reward itself arrives later through
                // OnAdRewardSuccess.
                case MissionOutroPopupClickType.AdBonus:
                    OnAdClick();
                    break;
            }
        }

        private void OnAdClick()
        {
            // With no network no ad is requested. The view hid the watch button on the press, so
            // the request can't be retried from this popup.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // no internet
                MissionOutroPopupView.NoInternetText.gameObject.SetActive(true);
            }
            else
            {
                MissionOutroPopupView.NoInternetText.gameObject.SetActive(false);
                Debug.Log("showing WinlossAD");
                // The WinLoss tag lets OnAdRewardSuccess tell this popup's rewards apart from
                // other locations.
                EarnRewardSignal.Dispatch(WinLoss);
                var eventHit = new EventHit("AdUser", "Win/Loss Popup ad clicked", "AdEvent");
                SendAnalyticsSignal.Dispatch(eventHit);
            }
            
        }

        private void Replay()
        {
            HideInputBlockerPopupSignal.Dispatch();
            // Reloads the current scene by name to restart the match; timeScale is set back to 1
            // so the reloaded scene runs at normal speed.
            Application.LoadLevelAsync(Application.loadedLevelName);
            Time.timeScale = 1;
        }

        private void Continue()
        {
            // Dispatched with the stored result before any scene load starts.
            ContinueBeyondGameSignal.Dispatch(Won);

            AsyncOperation asyncOperation;

            // The destination depends on episode type. Story goes to the active area's map; Arena,
            // Multiplayer and Tournament go to MainMenu; any other type goes to MatchMaking. Each
            // branch also logs the result.
            if (Episode.EpisodeType == EpisodeType.Story)
            {
                var eventHit = new EventHit("Game ", "Story Game Completed, Game Result: " + (Won ? "Win" : "Loss"), "GameEvent");
                SendAnalyticsSignal.Dispatch(eventHit);
                asyncOperation = Application.LoadLevelAsync(Configuration.ActiveArea.MapName);

            }
            else if (Episode.EpisodeType == EpisodeType.Arena || Episode.EpisodeType == EpisodeType.Multiplayer)
            {
                var eventHit = new EventHit("Game ", "Arena Game Completed, Game Result: " + (Won ? "Win" : "Loss"), "GameEvent");
                SendAnalyticsSignal.Dispatch(eventHit);
                asyncOperation = Application.LoadLevelAsync("MainMenu");
            }
            else if (Episode.EpisodeType == EpisodeType.Tournament)
            {
                var eventHit = new EventHit("Game ", "Tournament Game Completed, Game Result: " + (Won ? "Win" : "Loss"), "GameEvent");
                SendAnalyticsSignal.Dispatch(eventHit);
                asyncOperation = Application.LoadLevelAsync("MainMenu");
            }
            else
            {
                var eventHit = new EventHit("Game ", "PVP Game Completed, Game Result: " + (Won ? "Win" : "Loss"), "GameEvent");
                SendAnalyticsSignal.Dispatch(eventHit);
                asyncOperation = Application.LoadLevelAsync("MatchMaking");
            }

            // The coroutine only drives the loading panel, because the load has already started
            // above.
            StartCoroutine(ProcessOperation(asyncOperation));

            // Restores normal time so the next scene runs at normal speed.
            Time.timeScale = 1;
        }

        private void ShowMissionOutroPopup(bool won, OutroState outroState)
        {
            Won = won;

            MissionOutroPopupView.Result.text = won ? "Won!" : "Lost!";

            if(won)
            {
                MissionOutroPopupView.YouWin.SetActive(true);
                MissionOutroPopupView.MowgliWin.SetActive(true);
                MissionOutroPopupView.Result.text = "Congratulations! You have won! You get this gold as a reward for winning the battle";
                if(Episode.EpisodeType == EpisodeType.Story)
                {
                    // Story wins show the episode's "Coin" reward, 0 when it has none.
                    MissionOutroPopupView.Reward.text = (Episode.Rewards.Find(r => r.Name == "Coin")?.Count ?? 0).ToString();
                }
                else
                {
                    // Non-story wins always display 250.
                    MissionOutroPopupView.Reward.text = "250";
                }

                
            }
            else
            {
                // Defaults to the current level when no level was saved, so a first loss counts as
                // a repeat on the same level.
                var levelId = PlayerPrefs.GetInt("CurrentLevel", Player.Level);
                if (levelId == Player.Level)
                {
                    // Counts consecutive losses on one level, and the check below passes once the
                    // count exceeds 3. For example, losing level 3 four times in a row brings the
                    // count to 4 and tags an event; every later loss there tags again.
                    int loseCount = PlayerPrefs.GetInt("LoseCount", 0);
                    loseCount++;
                    PlayerPrefs.SetInt("LoseCount", loseCount);
                    if (loseCount > 3 || loseCount > 5)
                    {
                        Dictionary<string, string> eventValue = new Dictionary<string, string>();
                        // The event payload holds the local time, the device identifier and the
                        // player level.
                        eventValue["TimeOfEvent"] = DateTime.Now.ToString();

                        eventValue["PlayerId"] = SystemInfo.deviceUniqueIdentifier;
                        eventValue["Level"] = Player.Level.ToString();

                        semusi.appICE.tagEvent("UnSuccessful Attempts", eventValue);
                    }
                    PlayerPrefs.SetInt("CurrentLevel", Player.Level);

                }
                else
                {
                    // A loss on a different level restarts the count at 1 for that level.
                    PlayerPrefs.SetInt("LoseCount", 1);
                    PlayerPrefs.SetInt("CurrentLevel", Player.Level);

                }
                MissionOutroPopupView.YouLose.SetActive(true);
                MissionOutroPopupView.MowgliLose.SetActive(true);
                // A loss has no reward to reveal, so Continue is unlocked straight away.
                OnRewardReveal();
                MissionOutroPopupView.Result.text = " Ouch! You lost even though you fought well! Pick up yourself and fight again!";
                MissionOutroPopupView.Reward.text = "0";

            }

            // Blocks input behind the popup. Replay is the only path in this class that dispatches
            // the matching hide signal.
            ShowInputBlockerPopupSignal.Dispatch();
            MissionOutroPopupView.Show();
        }

        /// <summary>
        /// Shows the loading panel and polls once per frame until the load reports at least 0.98
        /// progress, then hides the panel.
        /// </summary>
        IEnumerator ProcessOperation(AsyncOperation asyncOperation)
        {
            InProgress = true;
            MissionOutroPopupView.LoadingPanel.SetActive(true);
            while (asyncOperation.progress < 0.98f)
            {
                yield return null;
            }
            InProgress = false;
            MissionOutroPopupView.LoadingPanel.SetActive(false);
        }
    }
}
