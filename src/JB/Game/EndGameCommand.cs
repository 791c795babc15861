/*
 * Settles a finished match: awards XP, may raise the player's level, and on a win updates the
 * daily and weekly win leaderboards. It also records a first Story completion, sends analytics and
 * milestone events, shows the statistics popup and persists. Execute runs these steps in a fixed
 * order because later steps read what earlier ones wrote: the level check uses the XP just
 * awarded, and the Story milestone check reads NumberOfWins after the first-completion increment.
 * Daily, weekly and arena win counts are kept in PlayerPrefs keys, apart from the persistence
 * service.
 */
using System;
using UnityEngine;
using Welravia.Analytics;
using Welravia.Analytics.Models;
using strange.extensions.command.impl;

namespace WelraVia.JB.Game
{
public class EndGameCommand : Command
{
	/// <summary>
	/// Outcome of the match; only EndGameType.Won counts as a win, and every other value follows
	/// the loss path.
	/// </summary>
	[Inject]
	public EndGameType EndGameType { get; set; }

	[Inject]
	public WelraVia.JB.Episodes.IEpisode Episode { get; set; }

	[Inject]
	public IPlayer Player { get; set; }

	[Inject]
	public IConfiguration Configuration { get; set; }

	[Inject]
	public ShowMissionOutroPopupSignal ShowMissionOutroPopupSignal { get; set; }

	[Inject]
	public WelraVia.JB.Persistence.IPersistenceService PersistenceService { get; set; }

	[Inject]
	public SendAnalyticsSignal SendAnalyticsSignal { get; set; }

	[Inject]
	public WelraVia.JB.Quests.CheckForQuestSignal CheckForQuestSignal { get; set; }

	[Inject]
	public WelraVia.JB.Collection.IActiveSpellCollection ActiveSpellCollection { get; set; }

	[Inject]
	public WelraVia.JB.Collection.ISpellCollection SpellCollection { get; set; }

	[Inject]
	public ShowStatisticsPopupSignal ShowStatisticsPopupSignal { get; set; }

	public override void Execute()
	{
		// Retain stops the command system from releasing this command until the matching Release
		// below.
		this.Retain();

		bool won = (this.EndGameType == EndGameType.Won);

		// XP is added first so UpdatePlayerLevel below can consume it in the same call.
		AwardXp(won);

		if(won)
		{
			UpdateTournamentLeaderboards ();
		}

		UpdatePlayerLevel();

		if(won)
		{
			// Only the first win of a Story episode counts toward quests, the completed list and
			// NumberOfWins; replays add nothing.
			if( !this.Configuration.CompletedEpisodeList.Contains(this.Episode.Name)
                && this.Episode.EpisodeType == Episodes.EpisodeType.Story)
			{
				this.CheckForQuestSignal.Dispatch(WelraVia.JB.Quests.QuestObjective.Episode);
				this.Configuration.CompletedEpisodeList.Add(this.Episode.Name);
				this.Player.NumberOfWins ++;

				//updating google play leader board on win
				string leaderBoardId=GPGS.getInstance().storyWinsId;
				// The score posted here is the episode number, not a win count.
				GPGS.getInstance().OnAddScoreToLeaderBorad(this.Episode.EpisodeNumber,leaderBoardId);
			}


			// Sent on every win, Story or not; the action text separates Story wins from all other
			// types, and the episode number is the event value.
			this.SendAnalyticsSignal.Dispatch(new EventHit("Activity",
                (this.Episode.EpisodeType == Episodes.EpisodeType.Story) ? "Win Episode" : "Win Arena"
				,"StoryLevel"
				,this.Episode.EpisodeNumber));

			this.SendAnalyticsSignal.Dispatch(new EventHit("StoryEpisode", "Finished " + this.Episode.EpisodeNumber.ToString(), "StoryUser", this.Episode.EpisodeNumber));
		}

		WelraVia.JB.Episodes.OutroState outro = won ? this.Episode.Outro.Win : this.Episode.Outro.Loss;

		if(won){
			Debug.Log("I am in won "+this.Episode.EpisodeType);
			if(this.Episode.EpisodeType== Episodes.EpisodeType.Multiplayer){
				// Arena wins default to 1 when the key is missing, so the first recorded win reads
				// 1. Milestone events fire when the stored count is 10 or 25 before the increment.
				int arenaWins = PlayerPrefs.GetInt("arena_wins",1);
				Debug.Log("Arena wins = "+arenaWins);
				if(arenaWins==10){					
					JalbeTec.Singleton.GenericSingleton<JalbeTec.Plugin.Android.AndroidService>.agent.adjust.TrackAdjustEvent("Arena10MatchesPlayed");
				}else if(arenaWins==25){
					JalbeTec.Singleton.GenericSingleton<JalbeTec.Plugin.Android.AndroidService>.agent.adjust.TrackAdjustEvent("Arena25MatchesPlayed");
				}

				PlayerPrefs.SetInt("arena_wins",arenaWins+1);
				//updating google play leader board on win
				string leaderBoardId=GPGS.getInstance().arenaWinsId;
				// Posts the count read before the increment, e.g. stored 10 posts 10 and leaves
				// 11.
				GPGS.getInstance().OnAddScoreToLeaderBorad(arenaWins,leaderBoardId);
			}
			else if(this.Episode.EpisodeType== Episodes.EpisodeType.Story){
				Debug.Log("No of Wins "+this.Player.NumberOfWins);
				// NumberOfWins was already incremented above on a first Story completion, so the
				// third distinct Story episode won makes this 3 and fires the first milestone.
				int storyWins = this.Player.NumberOfWins;
				if(storyWins==3){					
					JalbeTec.Singleton.GenericSingleton<JalbeTec.Plugin.Android.AndroidService>.agent.adjust.TrackAdjustEvent("StoryEpisode3Complete");
				}else if(storyWins==10){
					JalbeTec.Singleton.GenericSingleton<JalbeTec.Plugin.Android.AndroidService>.agent.adjust.TrackAdjustEvent("StoryEpisode10Complete");
				}else if(storyWins==25){
					JalbeTec.Singleton.GenericSingleton<JalbeTec.Plugin.Android.AndroidService>.agent.adjust.TrackAdjustEvent("StoryEpisode25Complete");
				}
			}
		}

		// Shown for both outcomes, with the win flag.
		this.ShowStatisticsPopupSignal.Dispatch(won);

		this.Release();

		// Runs last, after every in-memory change above.
		this.PersistenceService.Persist();
	}

	/// <summary>
	/// The threshold doubles per level from 50 at level 1 (100, 200, 400 for levels 2 to 4) and is
	/// 1000 from level 5 on. At most one level is gained per call, with the threshold subtracted
	/// and any surplus kept: 460 XP at level 4 becomes level 5 with 60 XP.
	/// </summary>
	private void UpdatePlayerLevel()
	{
		int xpRequiredForLevelUp = this.Player.Level > 4 ? 1000 : (int) Math.Pow(2, this.Player.Level - 1) * 50;

		if (this.Player.XP >= xpRequiredForLevelUp)
		{
			this.Player.Level += 1;
			this.Player.XP -= xpRequiredForLevelUp;
		}
	}

	/// <summary>
	/// A loss gives 5 XP. A win gives the episode number when it lies between 11 and 39, 10 below
	/// episode 10, and 40 from 40 upward: episode 25 gives 25, episode 3 gives 10, episode 52 gives
	/// 40.
	/// </summary>
	private void AwardXp(bool won)
	{
		int xp;

		if (won)
		{
			xp = this.Episode.EpisodeNumber < 40 && Episode.EpisodeNumber > 10 ? this.Episode.EpisodeNumber : (this.Episode.EpisodeNumber < 10) ? 10 : 40;
		}
		else
		{
			xp = 5;
		}

		this.Player.XP += xp;
	}
    
    /// <summary>
    /// Keeps daily and weekly win tallies in PlayerPrefs and posts a period's score when a win
    /// arrives in the following period. Each pair holds the current count and the count at the last
    /// post, and the posted score is their difference. Example: DayWinsCount 7, PreviousDayWinCount
    /// 3 and a win 30 hours after DayLastDate posts 4, then stores Previous 7, count 1 and today's
    /// date.
    /// </summary>
    public void UpdateTournamentLeaderboards()
	{
		DateTime today  = DateTime.Now;
		// Missing counter keys read as 0.
		int dayWinCount = PlayerPrefs.GetInt ("DayWinsCount");
		int previousDayWinCount = PlayerPrefs.GetInt ("PreviousDayWinCount");

		int weeklyWinCount = PlayerPrefs.GetInt ("WeeklyWinCount");
		int previousWeeklyWinCount = PlayerPrefs.GetInt ("PreviousWeeklyWinCount");

		// A missing key counts as today; stored dates use the current culture format both ways.
		DateTime lastDayDate = Convert.ToDateTime(PlayerPrefs.GetString ("DayLastDate", Convert.ToString(today)));
		DateTime lastWeeklyDate = Convert.ToDateTime(PlayerPrefs.GetString ("WeekLastDate", Convert.ToString(today)));

		// A win one to two days after the day's start posts that day's score and starts a new
		// day; after more than two days the count starts again without a post.
		if((today-lastDayDate).TotalDays > 1 && (today-lastDayDate).TotalDays < 2)
		{
			int tempwinCount = dayWinCount-previousDayWinCount;
			string leaderBoardId=GPGS.getInstance().OnedayTournamentId;
			GPGS.getInstance().OnAddScoreToLeaderBorad(tempwinCount,leaderBoardId);

			previousDayWinCount = dayWinCount;
			dayWinCount = 0;
			lastDayDate = today;
		}
		else if((today-lastDayDate).TotalDays > 2)
		{
			dayWinCount = 0;
			lastDayDate = today;
		}


		// The weekly check uses whole elapsed days: 8 to 13 posts the week's score and starts a
		// new week, and more than 14 restarts the count without a post.
		if((today-lastWeeklyDate).Days > 7 && (today-lastWeeklyDate).Days < 14)
		{
			int tempwinCount = weeklyWinCount-previousWeeklyWinCount;
			string leaderBoardId=GPGS.getInstance().WeeklyTournamentId;
			GPGS.getInstance().OnAddScoreToLeaderBorad(tempwinCount,leaderBoardId);

			previousWeeklyWinCount = weeklyWinCount;
			weeklyWinCount = 0;
			lastWeeklyDate = today;
		}
		else if((today-lastWeeklyDate).Days > 14)
		{
			weeklyWinCount = 0;
			lastWeeklyDate = today;
		}

		// The current win counts toward whichever period is in effect after any rollover above.
		dayWinCount = dayWinCount +1;
		weeklyWinCount = weeklyWinCount +1;

		PlayerPrefs.SetInt ("DayWinsCount",dayWinCount);
		PlayerPrefs.SetInt ("PreviousDayWinCount" , previousDayWinCount);

		PlayerPrefs.SetInt ("WeeklyWinCount" , weeklyWinCount);
		PlayerPrefs.SetInt ("PreviousWeeklyWinCount" , previousWeeklyWinCount);

		PlayerPrefs.SetString ("DayLastDate" , Convert.ToString(lastDayDate));
		PlayerPrefs.SetString ("WeekLastDate" , Convert.ToString(lastWeeklyDate));
	}
}
}
