/*
 * Prepares a match's opening UI: clears the player's cached consumables, publishes the episode
 * name and both sides' character counts, then shows an intro popup.
 */
using strange.extensions.command.impl;

namespace WelraVia.JB.Game
{
	public class StartGameCommand : Command
	{

		[Inject]
		public IPlayer Player { get; set; }
		
		[Inject]
		public WelraVia.JB.Episodes.IEpisode Episode { get; set; }
		
		[Inject]
		public IOpponent Opponent { get; set; }
		
		[Inject]
		public SetEpisodeNameSignal SetEpisodeNameSignal { get; set; }
		
		[Inject]
		public SetCharacterCountSignal SetCharacterCountSignal { get; set; }
		
		[Inject]
		public ShowMissionIntroPopupSignal ShowMissionIntroPopupSignal { get; set; }

		[Inject]
		public ShowMultiplayerIntroPopupSignal ShowMultiplayerIntroPopupSignal { get; set; }
		/// <summary>
		/// Read only for the Multiplayer and Tournament intro below.
		/// </summary>
		[Inject]
		public Welravia.Modules.Tournament.Match Match { get; set; }
		
		public override void Execute()
		{
			this.Player.ClearCachedConsumables();

			this.SetEpisodeNameSignal.Dispatch(this.Episode.Name);

			this.SetCharacterCountSignal.Dispatch(this.Player.Characters.Count, this.Opponent.Characters.Count);
			
			// Multiplayer and Tournament matches show the opponent's name from Match; every other
			// episode type shows the episode's own intro.
			if (Episode.EpisodeType != Episodes.EpisodeType.Multiplayer && Episode.EpisodeType != Episodes.EpisodeType.Tournament)
			{
                this.ShowMissionIntroPopupSignal.Dispatch(this.Episode.Intro);
			}
			else
			{
				this.ShowMultiplayerIntroPopupSignal.Dispatch(this.Match.OpponentName);
			}
		}
	}
}
