/*
 * Prepares a Multiplayer or Tournament match, depending on the injected episode type; for any
 * other type, nothing happens. When IsReal is false, the injected opponent is emptied and then
 * takes on an opponent that OpponentsService picks for the player. The injected episode then takes
 * on the episode named Multiplayer or Tournament from EpisodeService.
 */
using UnityEngine;

using strange.extensions.command.impl;

using WelraVia.JB.Collection;
using WelraVia.JB.Episodes;

using WelraVia.JB.Persistence;

namespace WelraVia.JB
{
	public class SetNewMultiplayerBattleCommand : Command
	{
		public SetNewMultiplayerBattleCommand ()
		{

		}

		[Inject]
		public OpponentsService OpponentsService { get;set;}
		[Inject]
		public IEpisodeService EpisodeService { get; set; }
		[Inject]
		public IOpponent Opponent{ get; set; }
		[Inject]
		public IEpisode Episode { get; set; }
		[Inject]
		public IPlayer Player { get; set; }
		[Inject]
		public bool IsReal { get; set; }
		[Inject]
		public EpisodeType EpisodeType { get; set; }

		public override void Execute ()
		{
			if (EpisodeType == EpisodeType.Multiplayer) {
				Debug.Log ("Starting multiplayer match...");
				if (!IsReal) {
					Debug.Log ("... with bots");
					// The current name and character lists are emptied in place before UpdateTo
					// replaces the references with the picked opponent's lists.
					Opponent.CharacterNames.Clear ();
					Opponent.Characters.Clear ();
					Opponent.UpdateTo (OpponentsService.GetOpponent (Player));
				}
				// In Multiplayer, OpponentIsAI is set whether or not the match is real.
				Episode.OpponentIsAI = !IsReal;
				Episode.UpdateTo (EpisodeService.GetEpisode ("Multiplayer"));
			} else if (EpisodeType == EpisodeType.Tournament) {
				Debug.Log ("Starting tournament match...");
				if (!IsReal) {
					Opponent.CharacterNames.Clear ();
					Opponent.Characters.Clear ();
					Opponent.UpdateTo (OpponentsService.GetOpponent (Player));
					// In a Tournament, OpponentIsAI is set only for bots, so a real tournament
					// match leaves the flag at its existing value.
					Episode.OpponentIsAI = true;
				}
				Episode.UpdateTo (EpisodeService.GetEpisode ("Tournament"));
			}
				
		}
	}
}
