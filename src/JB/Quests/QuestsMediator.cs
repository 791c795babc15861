/*
 * Drives the quests panel. It fills two quest slots (index 0 for the common quest, index 1 for the
 * story quest) from the shared ActiveQuests model. Each frame it decides whether a slot shows its
 * quest, a claim button, or a placeholder with the fill-quests video button. View clicks become
 * ClaimQuestSignal dispatches or rewarded-video requests. When QuestClaimedSignal comes back, the
 * HUD refreshes and that slot's claim button hides, and a reward for the "Quests" placement
 * reopens both slots.
 */
using System.Collections.Generic;
using System;
using Welravia.RewardedMoments.Model;
using Welravia.Analytics;
using Welravia.Analytics.Models;
using Welravia.RewardedMoments.Service;
using Welravia.RewardedMoments.Signals;
using WelraVia.JB.HintPopups;
using WelraVia.JB.ShowHintPopup;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace WelraVia.JB.Quests
{
    [Mediates(typeof(QuestsView))]
    public class QuestsMediator : Mediator
    {
        /// <summary>
        /// Placement name sent with EarnRewardSignal and compared in OnRewardSuccess, so rewards
        /// for any other placement are ignored here.
        /// </summary>
        private readonly string PlacementName = "Quests";

        public QuestsMediator()
        {
        }

        [Inject]
        public Welravia.RewardedMoments.Model.RewardConfig RewardConfig{ get; set; }

        [Inject]
        public QuestsView QuestsView{ get; set; }

        [Inject]
        public IActiveQuests ActiveQuests{ get; set; }

        [Inject]
        public ICommonQuests CommonQuests{ get; set; }

        [Inject]
        public IStoryQuests StoryQuests{ get; set; }

        [Inject]
        public IMultiplayerQuests MultiplayerQuests{ get; set; }

        [Inject]
        public SendAnalyticsSignal SendAnalyticsSignal { get; set; }

        [Inject]
        public RewardEarnSuccessSignal RewardEarnSuccessSignal{ get; set; }

        [Inject]
        public EarnRewardSignal EarnRewardSignal{ get; set; }

        [Inject]
        public WelraVia.JB.Quests.ClaimQuestSignal ClaimQuestSignal{ get; set; }

        [Inject]
        public WelraVia.JB.Quests.QuestClaimedSignal QuestClaimedSignal{ get; set; }

        [Inject]
        public UpdateHUDSignal UpdateHUDSignal { get; set; }

        [Inject]
        public IPlayer Player{ get; set; }

        [Inject]
        public QuestsVisitedSignal QuestsVisitedSignal{get;set;}

        [Inject]
        public VisitQuestsSignal visitQuestsSignal {get;set;}

        /// <summary>
        /// Initialize must run before any AddListener because it creates the view signals the
        /// listeners attach to. SetQuests then fills both slots once before the first Update.
        /// </summary>
        public override void OnRegister()
        {
            QuestsView.Initialize();

            QuestsView.BackClickedSignal.AddListener(OnBackClick);
            QuestsView.WatchVideoClickedSignal.AddListener(OnWatchVideoClick);

            RewardEarnSuccessSignal.AddListener(OnRewardSuccess);

            QuestsView.VideosNotAvailableCloseClickedSignal.AddListener(CloseVideosNotAvailablePopup);

            SetQuests();

            QuestsView.ClaimClickedSignal.AddListener (OnClaimClick);

            QuestClaimedSignal.AddListener (OnQuestClaim);

            visitQuestsSignal.AddListener (VisitQuests);
        }
		                    
        public override void OnRemove()
        {
            QuestsView.BackClickedSignal.RemoveListener(OnBackClick);

            RewardEarnSuccessSignal.RemoveListener(OnRewardSuccess);

            QuestsView.VideosNotAvailableCloseClickedSignal.RemoveListener(CloseVideosNotAvailablePopup);

            QuestsView.ClaimClickedSignal.RemoveListener (OnClaimClick);

            QuestClaimedSignal.RemoveListener (OnQuestClaim);
        }

        /// <summary>
        /// Runs after a claim completes: refreshes the HUD, then hides the claim button of the
        /// claimed slot. Quest types other than Common and Story only refresh the HUD.
        /// </summary>
        void OnQuestClaim(QuestType questType) {

            UpdateHUDSignal.Dispatch ();

            switch (questType) {
			case QuestType.Common:

				QuestsView.Claim [0].SetActive (false);

				break;

			case QuestType.Story:

                QuestsView.Claim [1].SetActive (false);

				break;

			}

		}



        /// <summary>
        /// Only forwards the claim. The model change happens elsewhere, and the view is updated
        /// when QuestClaimedSignal reaches OnQuestClaim.
        /// </summary>
        void OnClaimClick(QuestType questType) {

            ClaimQuestSignal.Dispatch(questType);
		}

        /// <summary>
        /// Logs the click, then either requests a rewarded video for this placement or, when none
        /// is available, shows the not-available popup and logs that as well.
        /// </summary>
        void OnWatchVideoClick()
        {
            SendAnalyticsSignal.Dispatch(new EventHit("AdActivity", "Quests video button clicked", "AdUser", 1));

            if (RewardService.IsRewardAvailable()) {
                EarnRewardSignal.Dispatch(PlacementName);
            } else {
                QuestsView.VideosNotAvailablePopup.SetActive(true);
                SendAnalyticsSignal.Dispatch(new EventHit("AdActivity", "Quests video not available", "AdUser", 1));
            }

        }



        /// <summary>
        /// A reward for this placement reopens both slots at once. Update sees them open on the
        /// next frame and fills their text again.
        /// </summary>
        void OnRewardSuccess(string rewardType) {

            if (rewardType == PlacementName) {
                SendAnalyticsSignal.Dispatch(new EventHit("AdActivity", "Quests opened through ad", "AdUser", 1));

                ActiveQuests.IsCommonQuestOpen = true;
                ActiveQuests.IsStoryQuestOpen = true;
                JalbeTec.Singleton.GenericSingleton<JalbeTec.Plugin.Android.AndroidService>.agent.adjust.TrackAdjustEvent("WatchVideoAdQuest");
            }

        }

        void SetQuests() {
            SetCommonQuests();
            SetStoryQuests();
        }

        [Inject]
        public RewardService RewardService{ get; set; }

        /// <summary>
        /// Mediator is a MonoBehaviour, so Unity calls this every frame. A closed slot reopens once
        /// TimeUtil.HourDifference between its last completion time and now reaches the slot's
        /// update time. For example, with an update time of 6, a difference of 6 reopens it, while
        /// 5 keeps the placeholder showing. While a slot waits, the fill button is shown and is
        /// clickable only if the video service is initialized.
        /// </summary>
        public void Update() {

            if (!ActiveQuests.IsCommonQuestOpen) {

                if (TimeUtil.HourDifference (ActiveQuests.LastCommonQuestCompletedTime, DateTime.Now) >= ActiveQuests.CommonQuestUpdateTime) {
                    ActiveQuests.IsCommonQuestOpen = true;
                    SetCommonQuests ();

                } else {
                    ShowEmptyQuest (QuestsView.Name [0], QuestsView.Description [0], QuestsView.Reward [0]);
                    QuestsView.FillQuestsButton.gameObject.SetActive (true);

                    if (RewardService.IsRewardVideoServiceInitialized ()) {
                        QuestsView.FillQuestsButton.interactable = true;
                    } else {
                        QuestsView.FillQuestsButton.interactable = false;
                    }

                }

            } else {

                // The null-conditional keeps a missing common quest from throwing. The claim
                // button shown here is hidden again only by OnQuestClaim.
                if(ActiveQuests.CommonQuest?.QuestState == QuestState.Completed) {

                    QuestsView.Claim [0].SetActive (true);

                }

                SetCommonQuests ();
                QuestsView.FillQuestsButton.gameObject.SetActive (false);
            }

            // The story slot is handled after the common slot, so its setting of the shared
            // FillQuestsButton overrides the common one. An open story slot hides the button even
            // while the common slot waits.
            if (!ActiveQuests.IsStoryQuestOpen) {

                if (TimeUtil.HourDifference (ActiveQuests.LastStoryQuestCompletedTime, DateTime.Now) >= ActiveQuests.StoryQuestUpdateTime) {
                    ActiveQuests.IsStoryQuestOpen = true;
                    SetStoryQuests ();

                } else {
                    ShowEmptyQuest (QuestsView.Name [1], QuestsView.Description [1], QuestsView.Reward [1]);
                    QuestsView.FillQuestsButton.gameObject.SetActive (true);

                    if (RewardService.IsRewardVideoServiceInitialized ()) {
                        QuestsView.FillQuestsButton.interactable = true;
                    } else {
                        QuestsView.FillQuestsButton.interactable = false;
                    }

                }

            } else {

                if(ActiveQuests.StoryQuest?.QuestState == QuestState.Completed) {

                    QuestsView.Claim [1].SetActive (true);

                }

                SetStoryQuests ();
                QuestsView.FillQuestsButton.gameObject.SetActive (false);
            }

        }

        void SetCommonQuests ()
        {
            // A list whose quests are all claimed leaves no active quest: the slot shows the placeholder.
            if (ActiveQuests.CommonQuest == null) { ShowEmptyQuest (QuestsView.Name [0], QuestsView.Description [0], QuestsView.Reward [0]); return; }
            QuestsView.Name[0].text = ActiveQuests.CommonQuest.Name;
            QuestsView.Description[0].text = ActiveQuests.CommonQuest.Description;
            QuestsView.Reward[0].text = ActiveQuests.CommonQuest.RewardCoins.ToString();

        }

        /// <summary>
        /// Same as SetCommonQuests, but for slot 1 and the story quest, with the same placeholder
        /// when no quest is set.
        /// </summary>
        void SetStoryQuests() {
            if (ActiveQuests.StoryQuest == null) { ShowEmptyQuest (QuestsView.Name [1], QuestsView.Description [1], QuestsView.Reward [1]); return; }
            QuestsView.Name[1].text = ActiveQuests.StoryQuest.Name;
            QuestsView.Description[1].text = ActiveQuests.StoryQuest.Description;
            QuestsView.Reward[1].text = ActiveQuests.StoryQuest.RewardCoins.ToString();
        }

        /// <summary>
        /// Fills slot 2. Unlike the other two setters it has no null check, so MultiplayerQuest
        /// must be set before it runs.
        /// </summary>
        void SetMultiplayerQuests() {
            QuestsView.Name[2].text = ActiveQuests.MultiplayerQuest.Name;
            QuestsView.Description[2].text = ActiveQuests.MultiplayerQuest.Description;
            QuestsView.Reward[2].text = ActiveQuests.MultiplayerQuest.RewardCoins.ToString();
        }


        /// <summary>
        /// Placeholder for a slot with no quest: an empty name, a waiting message, and "?" as the
        /// reward.
        /// </summary>
        void ShowEmptyQuest (Text name, Text description, Text rewardCoins)
        {
            name.text = string.Empty;
            description.text = "Quest will be updated soon..";
            rewardCoins.text = "?";
        }

        /// <summary>
        /// Deactivates the panel rather than destroying it, so VisitQuests can show the same panel
        /// again.
        /// </summary>
        private void OnBackClick()
        {
            QuestsView.gameObject.SetActive(false);
        }

        private void CloseVideosNotAvailablePopup()
        {
            QuestsView.VideosNotAvailablePopup.SetActive(false);
        }

        private void OnClaimClick() {

        }

        /// <summary>
        /// Shows the panel again when VisitQuestsSignal fires. The null check covers a view that is
        /// already gone.
        /// </summary>
        private void VisitQuests() {

            if (QuestsView != null) {
                QuestsView.gameObject.SetActive (true);
            }
        }

    }
}
