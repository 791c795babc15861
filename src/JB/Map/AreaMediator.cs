/*
 * Handles a click on a map area. It plays a sound, logs an analytics event for episode 2, and
 * refreshes the episode and the spell popup's characters before choosing a popup.
 * IssueWithRequiredCharacters rebuilds RequiredCharacterCollection from the episode configuration
 * and reports an issue whenever that configuration lists any character. In that case the
 * configuration-issue popup opens with that collection. Only an episode with no configured
 * characters goes straight to its story.
 */
using WelraVia.JB.Collection;
using WelraVia.JB.Deck;
using WelraVia.JB.Episodes;
using Welravia.Analytics;
using Welravia.Analytics.Models;
using strange.extensions.mediation.impl;
using System.Text;
using UnityEngine;

namespace WelraVia.JB.Map
{
	[Mediates(typeof(AreaView))]
	public class AreaMediator : Mediator
	{
		[Inject] public AreaView AreaView { get; set; }
		[Inject] public ShowStorySignal ShowStorySignal { get; set; }
		[Inject] public IPlayer Player { get; set; }
		[Inject] public IEpisode Episode { get; set; }
		[Inject] public IEpisodeService EpisodeService { get; set; }
		[Inject] public IActiveCharacterCollection ActiveCharacterCollection { get; set; }
		[Inject] public ICharacterCollection CharacterCollection { get; set; }
		[Inject] public ShowConfigurationIssuePopupSignal ShowConfigurationIssuePopupSignal { get; set; }
		[Inject] public ShowDeckEmptyPopupSignal ShowDeckEmptyPopupSignal { get; set; }
		[Inject] public SetCharactersOnSpellPopupSignal SetCharactersOnSpellPopupSignal { get; set; }
		[Inject] public LoadEpisodeSignal LoadEpisodeSignal { get; set; }
		[Inject] public SendAnalyticsSignal SendAnalyticsSignal { get; set; }
		[Inject] public IConfiguration Configuration { get; set; }
		[Inject] public SetActiveCollectionSignal SetActiveCollectionSignal { get; set; }
		[Inject] public UpdateEpisodeSignal UpdateEpisodeSignal { get; set; }

		private  StringBuilder StringBuilder { get; set; }

		public ActiveCharacterCollection RequiredCharacterCollection { get; set; }

		public override void OnRegister()
		{
			// Created once per registration and cleared on each click, so every popup dispatch
			// passes this same instance.
			RequiredCharacterCollection = new ActiveCharacterCollection();
			AreaView.Initialize();
			AreaView.ClickSignal.AddListener(OnClick);
		}

		public override void OnRemove()
		{
			AreaView.ClickSignal.RemoveListener(OnClick);
		}
		
		private void OnClick(){
			
			GameObject.Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));

			if (Episode.EpisodeNumber == 2) {
				SendAnalyticsSignal.Dispatch(new EventHit("Activity", "Clicked on episode 2", "NonBot", 1L, null));
			}

			UpdateEpisodeSignal.Dispatch(Configuration.ActiveEpisodeName);
			SetCharactersOnSpellPopupSignal.Dispatch();

			if(IssueWithRequiredCharacters())
			{
				ShowConfigurationIssuePopupSignal.Dispatch(AreaView.Name, RequiredCharacterCollection, true);
			}
			else
			{
				ShowStorySignal.Dispatch(AreaView.Name);
			}
		}
		
		/// <summary>
		/// True only when the player holds no characters.
		/// </summary>
		private bool IsDeckEmpty()
		{
			if(Player.Characters.Count > 0)
			{
				return false;
			}
			return true;
		}

		private bool IssueWithRequiredCharacters()
		{
			RequiredCharacterCollection.Clear();

			bool issue = false;

			StringBuilder = new StringBuilder();
			StringBuilder.Append("You need to have ");

			// Each configured character is looked up in the full character collection and added to
			// the required set, and a single entry is enough to report an issue.
			foreach(CharacterTypePair pair in Episode.Configuration)
			{
				string characterName = pair.Character;
				Character character = CharacterCollection.GetCharacter(characterName);
				StringBuilder.Append(characterName+", ");
				RequiredCharacterCollection.Add(character.Name, character);
				issue = true;
			}

			// Drops the comma of the final ", " but keeps its space, so "You need to have A, B, "
			// becomes "You need to have A, B " before the closing text.
			StringBuilder.Remove(StringBuilder.Length-2, 1);
			StringBuilder.Append("in your active Deck to play this episode.");

			return issue;
		}
	}
}
