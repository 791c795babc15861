/*
 * Chooses at most one hint popup per run and records it in the shared RunningHint. Execute
 * throttles hints to one a minute, restarts the sequence after a day or resumes from the player's
 * last shown hint, then calls doCheck. doCheck walks a fixed ladder of checks: claim achievements,
 * visit achievements, claim quests, visit quests, visit arena, upgrade deck and offer wall. The
 * first rung whose condition holds fills RunningHint and returns. A chosen hint is written back to
 * the player with the current time, and this sets the next run's throttle and resume point.
 */
using System;
using strange.extensions.command.impl;
using System.Collections.Generic;
using WelraVia.JB.Achievements;
using UnityEngine;
using WelraVia.JB.Collection;
using WelraVia.JB.Quests;

namespace WelraVia.JB.HintPopups
{
    public class CheckForHintsCommand : Command
	{
		[Inject]
		public IPlayer Player { get; set; }
		[Inject]
		public IAchievementsData AchievementsData { get; set; }
		[Inject]
		public IActiveCharacterCollection ActiveCharacterCollection { get; set; }
		[Inject]
		public RunningHint RunningHint { get; set; }
		[Inject]
		public IActiveQuests ActiveQuests{ get; set; }

		/// <summary>
		/// Each rung is tried only when LastShownHintType is below that rung's own HintType value.
		/// For example, once ACHIEVEMENTS_CLAIM was last shown, its rung is skipped because
		/// ACHIEVEMENTS_CLAIM &lt; ACHIEVEMENTS_CLAIM is false, until Execute resets the type after
		/// a day.
		/// </summary>
		private void doCheck()
        {
            // VISIT_OFFER_WALL ends the sequence, so nothing more is shown until the daily reset.
            if (RunningHint.LastShownHintType == HintType.VISIT_OFFER_WALL)
            {
                RunningHint.HintToShow = HintType.NONE;
                return;
            }
            // Cleared first, so every path that matches no rung leaves NONE.
            RunningHint.HintToShow = HintType.NONE;
            // The rung returns right after filling RunningHint, so later rungs are not evaluated;
            // the same pattern holds for every rung below.
            if (RunningHint.LastShownHintType < HintType.ACHIEVEMENTS_CLAIM && AchievementsAvailableToClaim(AchievementsData, Player, ActiveCharacterCollection))
            {
                RunningHint.PendingNotifications = true;
                RunningHint.AchievementYetToBeClaimed = true;
				RunningHint.Title = "Achievements";
                RunningHint.NotificationInfo = HintConsts.AchievementClaimInfo;
                RunningHint.NextHintToShow = ShowHintResponse.HintOptionType.OK.ToString();
                RunningHint.SceneToLoad = "Achievements";
                RunningHint.IsRedirect = true;
                RunningHint.ButtonText = HintConsts.AchievementClaimButton;
                RunningHint.CancelView = true;
                RunningHint.HintToShow = HintType.ACHIEVEMENTS_CLAIM;
                return;
            }
            // Applies when five or more days have passed since the player last opened
            // achievements, as stamped by AchievementsVisitedCommand.
            if (RunningHint.LastShownHintType < HintType.VISIT_ACHIEVEMENTS && TimeUtil.DayDifference(Player.LastVisitedTimeOfAchievement, DateTime.Now) >= 5)
            {
                RunningHint.PendingNotifications = true;
                RunningHint.AchievementYetToBeVisited = true;
				RunningHint.Title = "Achievements";
                RunningHint.NotificationInfo = HintConsts.AchievementProgressInfo;
                RunningHint.NextHintToShow = ShowHintResponse.HintOptionType.OK.ToString();
                RunningHint.IsRedirect = true;
                RunningHint.ButtonText = HintConsts.AchievementProgressButton;
                RunningHint.SceneToLoad = "Achievements";
                RunningHint.CancelView = true;
                RunningHint.HintToShow = HintType.VISIT_ACHIEVEMENTS;
                return;
            }
            if (RunningHint.LastShownHintType < HintType.QUESTS_CLAIM)
            {
				// The null-conditional reads make a missing common or story quest count as not
				// completed, because null never equals Completed. Any one completed quest is
				// enough.
				if (ActiveQuests.CommonQuest?.QuestState == QuestState.Completed || ActiveQuests.StoryQuest?.QuestState == QuestState.Completed || ActiveQuests.MultiplayerQuest.QuestState == QuestState.Completed)
                {
                    RunningHint.PendingNotifications = true;
                    RunningHint.QuestYetToBeClaimed = true;
					RunningHint.Title = "ActiveQuests";
                    RunningHint.NotificationInfo = HintConsts.QuestClaimInfo;
                    RunningHint.NextHintToShow = ShowHintResponse.HintOptionType.OK.ToString();
                    RunningHint.IsRedirect = true;
                    RunningHint.ButtonText = HintConsts.QuestClaimButton;
                    RunningHint.SceneToLoad = "ActiveQuests";
                    RunningHint.CancelView = true;
                    RunningHint.HintToShow = HintType.QUESTS_CLAIM;
                    return;
                }
            }
            // Uses the same five-day rule as achievements, measured from the stamp
            // QuestsVisitedCommand sets.
            if (RunningHint.LastShownHintType < HintType.VISIT_QUESTS && TimeUtil.DayDifference(Player.LastVisitedTimeOfQuest, DateTime.Now) >= 5)
            {
                RunningHint.PendingNotifications = true;
                RunningHint.QuestYetToBeVisited = true;
				RunningHint.Title = "ActiveQuests";
                RunningHint.NotificationInfo =HintConsts.QuestProgressInfo;
                RunningHint.NextHintToShow = ShowHintResponse.HintOptionType.OK.ToString();
                RunningHint.IsRedirect = true;
                RunningHint.ButtonText =HintConsts.QuestProgressButton;
                RunningHint.SceneToLoad = "ActiveQuests";
                RunningHint.CancelView = true;
                RunningHint.HintToShow = HintType.VISIT_QUESTS;
                return;
            }
            // Shown while the player is not marked as having visited the arena.
            if (RunningHint.LastShownHintType < HintType.VISIT_ARENA && !Player.ArenaVisited)
            {
                RunningHint.PendingNotifications = true;
                RunningHint.NotificationInfo = HintConsts.ArenaProgressInfo;
                RunningHint.ButtonText = HintConsts.ArenaProgressButton;
                RunningHint.ArenaYetToBeVisited = true;
                RunningHint.SceneToLoad = "MatchMaking";
                RunningHint.HintToShow = HintType.VISIT_ARENA;
				RunningHint.Title = "MatchMaking";
                RunningHint.NextHintToShow = ShowHintResponse.HintOptionType.OK.ToString();
                RunningHint.IsRedirect = true;
                RunningHint.CancelView = true;
                return;
            }
            // Scans the active collection and stops at the first character with more than zero
            // skill points.
            if (RunningHint.LastShownHintType < HintType.VISIT_DECK)
            {
                bool characterReadyForUpgrade = false;
                foreach (KeyValuePair<string,Character> characterNamePair in ActiveCharacterCollection)
                {
                    if (characterNamePair.Value.SkillPoints > 0)
                    {
                        characterReadyForUpgrade = true;
                        break;
                    }
                }
                if (characterReadyForUpgrade)
                {
                    RunningHint.PendingNotifications = true;
                    RunningHint.NotificationInfo = HintConsts.CharacterUpgradeInfo;
                    RunningHint.ButtonText = HintConsts.CharacterUpgradeButton;
                    RunningHint.CharacterUpgradeYetToBeDone = true;
                    RunningHint.SceneToLoad = "Deck";
                    RunningHint.HintToShow = HintType.VISIT_DECK;
					RunningHint.Title = "Deck";
                    RunningHint.NextHintToShow = ShowHintResponse.HintOptionType.OK.ToString();
                    RunningHint.IsRedirect = true;
                    RunningHint.CancelView = true;
                    return;
                }
            }
            // Offered only to players not marked as paying users.
            if (RunningHint.LastShownHintType < HintType.VISIT_OFFER_WALL && !Player.IsAPayingUser)
            {
                RunningHint.PendingNotifications = true;
                RunningHint.NotificationInfo = HintConsts.FreeCoinsOfferwallInfo;
                RunningHint.ButtonText = HintConsts.FreeCoinsOfferwallButton;
                RunningHint.HintFreeItemInShop = true;
                RunningHint.SceneToLoad = "Shop";
                RunningHint.HintToShow = HintType.VISIT_OFFER_WALL;
				RunningHint.Title = "Shop";
                RunningHint.NextHintToShow = ShowHintResponse.HintOptionType.OK.ToString();
                RunningHint.IsRedirect = true;
                RunningHint.CancelView = true;
                return;
            }
        }

		public override void Execute()
        {
            // Under one minute since the last hint, nothing is shown and nothing is written to the
            // player.
            if (TimeUtil.MinDifference(Player.LastHintShownAt, DateTime.Now) < 1)
            {
                RunningHint.HintToShow = HintType.NONE;
                return;
            }
            // A day or more since the last hint starts the ladder from the top. Otherwise the
            // ladder resumes after the hint the player last saw.
            if (TimeUtil.DayDifference(Player.LastHintShownAt, DateTime.Now) >= 1)
            {
                RunningHint.LastShownHintType = HintType.NONE;
            }
            else
            {
                RunningHint.LastShownHintType = Player.LastShownHintType;
            }
            doCheck();
            // Only a chosen hint updates the player, so runs that find nothing do not restart the
            // one-minute throttle.
            if (RunningHint.HintToShow != HintType.NONE)
            {
                Player.LastShownHintType = RunningHint.HintToShow;
                Player.LastHintShownAt = DateTime.Now;
            }
            Debug.Log(RunningHint.HintToShow+" <== Current hint To show");

        }

		/// <summary>
		/// Arena and FriendlyChallenges achievements are skipped. The first other achievement
		/// judged complete returns true, and an empty collection returns false.
		/// </summary>
		private bool AchievementsAvailableToClaim(IAchievementsData achievementsData,IPlayer player,IActiveCharacterCollection activeCharacterCollection)
        {
            foreach (KeyValuePair<string, Achievement> namePairAchievement in achievementsData)
            {
                if (namePairAchievement.Value.AchievementType == AchievementType.Arena || namePairAchievement.Value.AchievementType == AchievementType.FriendlyChallenges)
                {
                    continue;
                }
                bool achievementAvailable = IsAchievementCompleted(namePairAchievement, player, activeCharacterCollection);
                if (achievementAvailable)
                {
                    return true;
                }
            }
            return false;
        }
		/// <summary>
		/// Stages is the target count: units defeated for Units, wins for Battles, and characters
		/// at LevelNeeded or above for DeckBuilder. For example, Stages 3 with LevelNeeded 5 needs
		/// three characters at level 5 or higher. Other types return false.
		/// </summary>
		bool IsAchievementCompleted(KeyValuePair<string, Achievement> namePairAchievement, IPlayer player, IActiveCharacterCollection activeCharacterCollection)
        {
            if (namePairAchievement.Value.AchievementType == AchievementType.Units)
            {
                if (player.NumberOfUnitsDefeated >= namePairAchievement.Value.Stages)
                {
                    return true;
                }
            }
            else if (namePairAchievement.Value.AchievementType == AchievementType.Battles)
            {
                if (player.NumberOfWins >= namePairAchievement.Value.Stages)
                {
                    return true;
                }
            }
            else if (namePairAchievement.Value.AchievementType == AchievementType.DeckBuilder)
            {
                int countOfCharacterReq = namePairAchievement.Value.Stages;
                int levelNeededCharacter = namePairAchievement.Value.LevelNeeded;
                int countOfCharacterAchieved = 0;
                // Counts every active character, with no early exit once the target is met.
                foreach (Character achievedCharacter in activeCharacterCollection.Values)
                {
                    if (achievedCharacter.Level >= levelNeededCharacter)
                    {
                        countOfCharacterAchieved++;
                    }
                }
                if (countOfCharacterAchieved >= countOfCharacterReq)
                {
                    return true;
                }
            }
            return false;
        }
        void SetAchievementClaimValues()
		{
		}

    }
}
