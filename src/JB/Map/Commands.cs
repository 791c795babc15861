/*
 * Holds the map's commands: starting the active area's game scene, loading the next episode,
 * showing an area's story popup and preparing the map on start. LoadNextEpisodeCommand is
 * asynchronous. It retains itself and asks the episode service for the next episode. In the load
 * callback it updates the shared episode and configuration, highlights the new active area and
 * releases itself. StartMapCommand either shows the outro story or trims the player's characters
 * to the episode's deck limit.
 */
using UnityEngine;
using strange.extensions.command.impl;
using System.Text;
using WelraVia.JB.Episodes;
using WelraVia.JB.Collection;
using Welravia.Analytics;
using Welravia.Analytics.Models;

namespace WelraVia.JB.Map
{
	public class LoadActiveGameCommand : Command
	{
		[Inject] public IConfiguration Configuration { get; set; }

		public override void Execute()
		{
			// Starts loading the scene named by the active area's GameName without blocking.
			Application.LoadLevelAsync(Configuration.ActiveArea.GameName);
		}		
	}

	public class LoadNextEpisodeCommand : Command
	{
		[Inject] public IEpisode Episode { get; set; }
		[Inject] public IEpisodeService EpisodeService { get; set; }
		[Inject] public IConfiguration Configuration { get; set; }
		[Inject] public LoadActiveMapSignal LoadActiveMapSignal { get; set; }
		[Inject] public HighlightAreaSignal HighlightAreaSignal { get; set; }
		[Inject] public ProjectConfiguration ProjectConfiguration { get; set; }

		private string Path;

		private string LastActiveAreaName { get; set; }

		public override void Execute()
		{		
			// Retain keeps the command alive after Execute returns, until Release in
			// OnEpisodeLoad.
			Retain();
			Path = ProjectConfiguration.ResourceRoot + "/Episodes/";
			// Captured before the load callback updates Episode.
			LastActiveAreaName = Episode.Area;

			// AddOnce drops the listener after the first load event, so later loads do not call
			// back into this command.
			EpisodeService.EpisodeLoadedSignal.AddOnce(OnEpisodeLoad);
			EpisodeService.LoadEpisode(Path+Episode.Next);
		}

		private void OnEpisodeLoad(IEpisode episode)
		{
			try
            {
				Episode.UpdateTo(episode);

                Configuration.Configure(episode.Area, episode.Name);
                string lastMapName = Configuration.GetArea(LastActiveAreaName).MapName;

                HighlightAreaSignal.Dispatch(Configuration.ActiveAreaName);
            }
            catch(System.Exception)
            {
            }

			Release();
		}
	}

	public class ShowStoryCommand : Command
	{
		[Inject] public string AreaName { get; set; }
		[Inject] public IEpisode Episode { get; set; }
		[Inject] public IConfiguration Configuration { get; set; }
		[Inject] public ICommonConfig CommonConfig { get; set; }
		[Inject] public ShowStoryPopupSignal ShowStoryPopupSignal { get; set; }

		public override void Execute()
		{
			if(CommonConfig.ShouldShowOutroStory)
				ShowOutroStory();
			else
				ShowIntroStory();
		}

		private void ShowIntroStory()
		{
			bool isLocked = IsLocked;
			ShowStoryPopupSignal.Dispatch(isLocked? Episode.Story.Locked: Episode.Story.Intro,
				isLocked? StoryPopupType.Locked: StoryPopupType.Intro);
		}

		private void ShowOutroStory()
		{
			bool won = CommonConfig.Won;
			ShowStoryPopupSignal.Dispatch(won? Episode.Story.Win: Episode.Story.Loss,
				won? StoryPopupType.Win: StoryPopupType.Loss);
		}

		private bool IsLocked
		{
			// Any area other than the configured active one counts as locked, so clicking it shows
			// the locked story instead of the intro.
			get { return this.AreaName != Configuration.ActiveAreaName; }
		}
	}

	public class StartMapCommand : Command
	{
		[Inject] public IEpisode Episode { get; set; }
		[Inject] public IPlayer Player { get; set; }
		[Inject] public ICommonConfig CommonConfig { get; set; }
		[Inject] public ShowStorySignal ShowStorySignal { get; set; }
		[Inject] public IConfiguration Configuration { get; set; }
		[Inject] public HighlightAreaSignal HighlightAreaSignal { get; set; }
		[Inject] public IActiveCharacterCollection ActiveCharacterCollection { get; set; }
		[Inject] public ShowConfigurationIssuePopupSignal ShowConfigurationIssuePopupSignal { get; set; }

		private StringBuilder StringBuilder { get; set; }

		public override void Execute()
		{
			HighlightAreaSignal.Dispatch(Configuration.ActiveAreaName);

			if(CommonConfig.ShouldShowOutroStory){
				ShowStorySignal.Dispatch(Configuration.ActiveAreaName);
			}
			else {
				PruneDeck();
			}
		}
		
		private void PruneDeck()
		{
			if(Episode.DeckMaxCount < Player.Characters.Count)
			{
				// Example: a limit of 5 with 7 characters removes 2.
				int numberOfCardsToRemove = Player.Characters.Count-Episode.DeckMaxCount;
				Player.RemoveCharacters(numberOfCardsToRemove);
			}
		}

		/// <summary>
		/// An issue counts only for configured characters that are in the active character
		/// collection but missing from the player's characters. Names not found there are skipped.
		/// </summary>
		private bool CheckDeckWithConfiguration()
		{
			bool issue = false;

			StringBuilder = new StringBuilder();
			StringBuilder.Append("You need to have ");

			foreach(CharacterTypePair pair in Episode.Configuration)
			{
				string characterName = pair.Character;
				Character character = null;

				if (ActiveCharacterCollection.TryGetValue(characterName, out character))
				{
					if (!Player.Characters.Contains(character))
					{
						StringBuilder.Append(characterName + ", ");
						issue = true;
					}
				}
			}

			StringBuilder.Remove(StringBuilder.Length-2, 1);
			StringBuilder.Append("in Deck to play this episode.");

			return issue;
		}
	}
}
