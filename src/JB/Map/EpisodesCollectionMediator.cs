/*
 * Fills the map's episode list and opens the configuration popup for a chosen episode. On
 * registration a coroutine creates one EpisodeView per completed episode name, one per frame,
 * looks up each episode through EpisodeService and subscribes to its click. A click updates the
 * episode, rebuilds the required characters from the injected episode's configuration, and shows
 * the popup with no story afterwards.
 */
using System.Collections;
using WelraVia.JB.Collection;
using WelraVia.JB.Episodes;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Map
{
	[Mediates(typeof(EpisodesCollectionView))]
	public class EpisodesCollectionMediator : Mediator
	{
		[Inject]
		public EpisodesCollectionView EpisodesCollectionView { get; set; }
		
		[Inject]
		public IConfiguration Configuration { get; set; }
		
		[Inject]
		public IEpisodeService EpisodeService { get; set; }

		[Inject]
		public LoadActiveGameSignal LoadActiveGameSignal { get; set; }
		
		[Inject]
		public LoadEpisodeSignal LoadEpisodeSignal { get; set; }
		
		[Inject]
		public IEpisode Episode { get; set; }
		
		[Inject]
		public IPlayer Player { get; set; }

		[Inject]
		public ShowConfigurationIssuePopupSignal ShowConfigurationIssuePopupSignal { get; set; }

		[Inject]
		public ICharacterCollection CharacterCollection { get; set; }

		/// <summary>
		/// One instance reused for every click and passed to the popup, which keeps the reference;
		/// SetRequiredCharacters clears and refills it.
		/// </summary>
		public ActiveCharacterCollection RequiredCharacterCollection { get; set; }
		
		[Inject]
		public ShowDeckEmptyPopupSignal ShowDeckEmptyPopupSignal { get; set; }

		[Inject]
		public SetCharactersOnSpellPopupSignal SetCharactersOnSpellPopupSignal { get; set; }
		
		[Inject]
		public UpdateEpisodeSignal UpdateEpisodeSignal { get; set; }
        
		public override void OnRegister()
		{
			RequiredCharacterCollection = new ActiveCharacterCollection();

			EpisodesCollectionView.Initialize();
			StartCoroutine(SetEpisodeCollection());
		}

		public override void OnRemove()
		{
			base.OnRemove();
		}

		private IEnumerator SetEpisodeCollection()
		{
			foreach (var episodeName in Configuration.CompletedEpisodeList)
			{
				var episode = Instantiate(EpisodesCollectionView.EpisodeView);
				SetEpisodeView(episode, episodeName);
				yield return null;
			}
		}

		private void SetEpisodeView(EpisodeView episodeView, string episodeName)
		{
			episodeView.gameObject.SetActive(true);
			episodeView.transform.SetParent(EpisodesCollectionView.ContainerRectTransform, false);
			// Keyed by episode name, so a name listed twice in CompletedEpisodeList makes
			// Dictionary.Add throw.
			EpisodesCollectionView.EpisodeViews.Add(episodeName, episodeView);
			episodeView.ClickedSignal.AddListener(OnEpisodeClick);
			episodeView.Episode = EpisodeService.GetEpisode(episodeName);
			episodeView.Name.text = episodeView.Episode.Name;
		}
		
		private void OnEpisodeClick(Episode episode)
		{
			Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
			UpdateEpisodeSignal.Dispatch(episode.Name);
			// Reads the injected Episode rather than the clicked one, and runs after
			// UpdateEpisodeSignal has been dispatched.
			SetRequiredCharacters();
			// Passing false makes the popup's Continue open the spell popup instead of a story.
			ShowConfigurationIssuePopupSignal.Dispatch(episode.Area, RequiredCharacterCollection, false);
			SetCharactersOnSpellPopupSignal.Dispatch ();
		}
		
		private void SetRequiredCharacters()
		{
			RequiredCharacterCollection.Clear();
			foreach (var characterTypePair in Episode.Configuration)
			{
				var characterName = characterTypePair.Character;
				var character = CharacterCollection.GetCharacter(characterName);
				RequiredCharacterCollection.Add(character.Name, character);
			}
		}
	}
}
