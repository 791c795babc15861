/*
 * Claims the active quest of the injected QuestType: the quest's RewardCoins are added to the
 * player's Coin consumable, the category is closed and its completion time is stamped. The quest
 * is then marked Completed in its full list, the first quest there not yet Completed becomes the
 * new active quest, and QuestClaimedSignal is dispatched. Only Common and Story are handled;
 * Multiplayer does nothing here.
 */
using System;
using strange.extensions.command.impl;
using UnityEngine;

namespace WelraVia.JB.Quests
{
    public class ClaimQuestCommand : Command
    {
        #region Injected Objects


        [Inject]
        public QuestType QuestType { get; set; }

        [Inject]
        public IActiveQuests ActiveQuests { get; set; }

        [Inject]
        public ICommonQuests CommonQuests { get; set; }

        [Inject]
        public IMultiplayerQuests MultiplayerQuests { get; set; }

        [Inject]
        public IStoryQuests StoryQuests { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public QuestClaimedSignal QuestClaimedSignal { get; set; }
        #endregion


        public override void Execute()
        {
            switch (QuestType)
            {
                case QuestType.Common:
                    // Requires a non-null CommonQuest, whose Name is read again below to find it
                    // in the list.
                    Player.Consumables["Coin"] += ActiveQuests.CommonQuest.RewardCoins;
                    ActiveQuests.IsCommonQuestOpen = false;
                    ActiveQuests.LastCommonQuestCompletedTime = DateTime.Now;
                    UpdateCommonQuests(CommonQuests, ActiveQuests.CommonQuest.Name);
                    break;
                case QuestType.Story:
                    Player.Consumables["Coin"] += ActiveQuests.StoryQuest.RewardCoins;
                    ActiveQuests.IsStoryQuestOpen = false;
                    ActiveQuests.LastStoryQuestCompletedTime = DateTime.Now;
                    UpdateStoryQuests(StoryQuests, ActiveQuests.StoryQuest.Name);
                    break;
            }
        }

        private void UpdateCommonQuests(ICommonQuests quests, string questName)
        {
            // The quest is matched by Name, so the first entry with that name is the one marked.
            // Find returns null when none matches, and setting QuestState on null would throw.
            quests.QuestList.Find(q => q.Name == questName).QuestState = QuestState.Completed;
            Debug.Log("completed quest is " + ActiveQuests.CommonQuest.Name);
            // Picks the first quest in list order that is not Completed, so Open and Claimed
            // entries both qualify. When every entry is Completed, the active common quest becomes
            // null.
            ActiveQuests.CommonQuest = quests.QuestList.Find(q => q.QuestState != QuestState.Completed);
            QuestClaimedSignal.Dispatch(QuestType.Common);
        }

        private void UpdateStoryQuests(IStoryQuests quests, string questName)
        {
            quests.QuestList.Find(q => q.Name == questName).QuestState = QuestState.Completed;
            ActiveQuests.StoryQuest = quests.QuestList.Find(q => q.QuestState != QuestState.Completed);
            QuestClaimedSignal.Dispatch(QuestType.Story);
        }

        private void UpdateMultiplayerQuests(IMultiplayerQuests quests, string questName)
        {
        }
    }
}
