/*
 * Drives the popup that checks a chosen area's required characters before play. A show signal
 * stores the area, the required collection and whether a story follows, blocks map input, and runs
 * SetCharacters, which sorts required characters into ready and injured, totals the heal cost and
 * redraws portraits. SetCharacters then repeats on a timer while the popup is open. Healing comes
 * from coins or a rewarded video, and a completed heal of either kind is followed by a
 * SetCharacters pass. Continue moves the ready characters to the player and then opens either the
 * story or the spell popup. ReadyCharacters and InjuredCharacterCollection are rebuilt on every
 * pass and read by these handlers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using Welravia.Analytics.Models;
using WelraVia.Atlas;
using WelraVia.JB;
using WelraVia.JB.Collection;
using WelraVia.JB.Deck;
using WelraVia.JB.Episodes;
using Welravia.RewardedMoments.Service;
using Welravia.RewardedMoments.Signals;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using Welravia.Analytics;

namespace WelraVia.JB.Map
{
	[Mediates(typeof(ConfigurationIssuePopupView))]
	public class ConfigurationIssuePopupMediator : Mediator
	{
		[Inject]
		public ConfigurationIssuePopupView ConfigurationIssuePopupView { get; set; }
		
		[Inject]
		public ShowConfigurationIssuePopupSignal ShowConfigurationIssuePopupSignal { get; set; }

		[Inject]
		public ShowMapInputBlockerPopupSignal ShowMapInputBlockerPopupSignal { get; set; }
		
		[Inject]
		public HideMapInputBlockerPopupSignal HideMapInputBlockerPopupSignal { get; set; }

		[Inject]
		public SendAnalyticsSignal SendAnalyticsSignal { get; set; }
		
		[Inject]
		public SetActiveCollectionSignal SetActiveCollectionSignal { get; set; }
		
		[Inject]
		public IActiveCharacterCollection ActiveCharacterCollection { get; set; }
		
		[Inject]
		public LoadActiveGameSignal LoadActiveGameSignal { get; set; }
		
		[Inject]
		public IPotions PotionCollection { get; set; }

		[Inject]
		public ShowStorySignal ShowStorySignal { get; set; }
		
		[Inject]
		public IPlayer Player { get; set; }
		
		[Inject]
		public EarnRewardSignal EarnRewardSignal { get; set; }
		
		[Inject]
		public RewardEarnSuccessSignal RewardEarnSuccessSignal { get; set; }
		
		[Inject]
		public SetCharactersOnSpellPopupSignal SetCharactersOnSpellPopupSignal { get; set; }
		
		[Inject]
		public EmptyDeckSignal EmptyDeckSignal { get; set; }
		
		[Inject]
		public RemoveFromPlayerConsumablesSignal RemoveFromPlayerConsumablesSignal { get; set; }
		
		[Inject]
		public RewardService RewardService { get; set; }
		
		[Inject]
		public ICharacterCollectionsService CharacterCollectionsService { get; set; }
		
		[Inject]
		public IEpisode Episode { get; set; }
		
		[Inject]
		public ICharacterCollection characterCollection { get; set; }

		/// <summary>
		/// Supplied by each show signal; SetCharacters and OnHealClick both read it, so it is null
		/// until the first show signal arrives.
		/// </summary>
		public IActiveCharacterCollection RequiredCharacterCollection { get; set; }

		/// <summary>
		/// Required characters whose current health is below full, cleared and refilled by each
		/// SetCharacters pass; this is also the set the video reward heals.
		/// </summary>
		public IActiveCharacterCollection InjuredCharacterCollection { get; set; }

		private string AreaName { get; set; }
		
		private bool InProgress { get; set; }
		
		/// <summary>
		/// Set by each show signal; when true, Continue dispatches the story for AreaName instead
		/// of opening the spell popup.
		/// </summary>
		public bool ShowStoryAfterPopup = false;

		/// <summary>
		/// Reward type sent with EarnRewardSignal and compared again in DoOnRewardSuccess, so the
		/// same value must reach both for the video heal to apply.
		/// </summary>
		private readonly string HealCharacters = "Game_Screen";

		private int ConfigurationCost
		{
			get;
			set;
		}

		public List<Character> ReadyCharacters { get; set; }
		
		public override void OnRegister()
		{
            InjuredCharacterCollection = new ActiveCharacterCollection();
            
			ConfigurationIssuePopupView.PlayerCoinsCount.text = Player.Consumables["Coin"].ToString();
			// Initialize creates the view's click signals, so it must come before the AddListener
			// calls that follow.
			ConfigurationIssuePopupView.Initialize();
			ConfigurationIssuePopupView.CloseClickedSignal.AddListener(OnCloseClick);
			ConfigurationIssuePopupView.ClickSignal.AddListener(OnClick);
			ConfigurationIssuePopupView.WatchVideoSignal.AddListener(OnHealAsReward);
			ConfigurationIssuePopupView.HealClickedSignal.AddListener(OnHealClick);
			RewardEarnSuccessSignal.AddListener(OnRewardSuccess);
			ConfigurationIssuePopupView.ContinueClickedSignal.AddListener(OnContinueClick);
			ShowConfigurationIssuePopupSignal.AddListener(ShowConfigurationIssuePopup);
			ConfigurationIssuePopupView.CloseOnVidoesNotAvailableSignal.AddListener(CloseVideosNotAvailablePopup);
			EmptyDeckSignal.Dispatch();
			// SetCharacters clears and fills this list, so it must exist before the first show
			// signal.
			ReadyCharacters = new List<Character>();
		}

		public override void OnRemove()
		{
			ConfigurationIssuePopupView.CloseClickedSignal.RemoveListener(OnCloseClick);
			ConfigurationIssuePopupView.ClickSignal.RemoveListener(OnClick);
			ConfigurationIssuePopupView.WatchVideoSignal.RemoveListener(OnHealAsReward);
			ConfigurationIssuePopupView.HealClickedSignal.RemoveListener(OnHealClick);
			RewardEarnSuccessSignal.RemoveListener(OnRewardSuccess);
			ConfigurationIssuePopupView.ContinueClickedSignal.RemoveListener(OnContinueClick);
			ConfigurationIssuePopupView.CloseOnVidoesNotAvailableSignal.RemoveListener(CloseVideosNotAvailablePopup);
			ShowConfigurationIssuePopupSignal.RemoveListener(ShowConfigurationIssuePopup);
		}
		
		/// <summary>
		/// Static listener: it finds the mediator in the scene with FindObjectOfType and forwards
		/// the reward type; if no mediator is found, the reward is ignored.
		/// </summary>
		static void OnRewardSuccess(string rewardType)
		{			
			ConfigurationIssuePopupMediator mediator = FindObjectOfType<ConfigurationIssuePopupMediator>();
			if (mediator != null) {
				mediator.DoOnRewardSuccess(rewardType);
			}
		}
		
		/// <summary>
		/// Only the heal reward counts. Each injured character gains 200 health capped at its
		/// maximum, e.g. 150 of 300 becomes 300 and 50 of 300 becomes 250; the SetCharacters pass
		/// that follows moves anyone now at full health to the ready list and recomputes the cost.
		/// </summary>
		void DoOnRewardSuccess(string rewardType)
		{
			if(rewardType == HealCharacters)
			{
				foreach (var character in InjuredCharacterCollection)
				{
					character.Value.CurrentHealth = Math.Min(character.Value.CurrentHealth + 200, character.Value.Health);
				}
				SetCharacters();
				SendAnalyticsSignal.Dispatch(new EventHit ("AdActivity", "Characters healed through ad", "AdUser", 1));
			}
		}

		/// <summary>
		/// Only requests the reward; the heal itself happens later in DoOnRewardSuccess, when
		/// RewardEarnSuccessSignal reports success.
		/// </summary>
		private void OnHealAsReward()
		{			
			// Checks if the rewarded video is running fine or not
			if(RewardService.IsRewardAvailable())
				{
					EarnRewardSignal.Dispatch(HealCharacters);
				}

			// if there is problem with rewarded video, show feedback popup
			else
				{
					ConfigurationIssuePopupView.VideosNotAvailablePopup.SetActive(true);
					SendAnalyticsSignal.Dispatch(new EventHit ("AdActivity", "Ad not available", "AdUser", 1));
				}

		}

		private void OnCloseClick()
		{
			Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
			// Stops the repeating SetCharacters refresh started when the popup was shown, and lifts
			// the map blocker shown with it.
			CancelInvoke();
			ConfigurationIssuePopupView.Hide();
			HideMapInputBlockerPopupSignal.Dispatch();
		}

		private void CloseVideosNotAvailablePopup()
		{
			ConfigurationIssuePopupView.VideosNotAvailablePopup.SetActive(false);
		}

		/// <summary>
		/// InProgress blocks a second Deck scene load while ProcessOperation is still waiting on
		/// the first.
		/// </summary>
		private void OnClick()
		{
			if (InProgress)
			{
				return;
			}
			var asyncOperation = Application.LoadLevelAsync("Deck");
			StartCoroutine(ProcessOperation(asyncOperation));
		}

		private void ShowConfigurationIssuePopup(string areaName, IActiveCharacterCollection requiredCollection, bool showStory)
		{
			AreaName = areaName;
			ShowStoryAfterPopup = showStory;
			RequiredCharacterCollection = requiredCollection;
			ShowMapInputBlockerPopupSignal.Dispatch();
			ConfigurationIssuePopupView.Show();

			SetCharacters();
			ConfigurationIssuePopupView.Show();
			// First repeat after one second, then every five seconds, so health changed elsewhere
			// shows up while the popup is open; InvokeRepeating finds the method by this string,
			// so renaming SetCharacters breaks the refresh.
			InvokeRepeating("SetCharacters", 1, 5);
		}

		/// <summary>
		/// Builds both lists from scratch. A required character found in ActiveCharacterCollection
		/// is used as that instance; in a Story episode, if its name is among the available hero
		/// cards, it is first restored to full health. It then goes to the injured collection when
		/// current health is below maximum, otherwise to ReadyCharacters. A required character
		/// missing from the active collection is taken as ready, unchanged, from the required
		/// collection.
		/// </summary>
		private void SetCharacters()
		{
			ReadyCharacters.Clear();
			InjuredCharacterCollection.Clear();

			List<string> availableHeroes = CharacterCollectionsService.GetAllAvailableHeroCards (characterCollection);
									
			foreach (var requiredCharacter in RequiredCharacterCollection)
			{
				bool isCharacterAvailable = false;
				if (ActiveCharacterCollection.ContainsKey(requiredCharacter.Key))
				{
					var readyCharacter = ActiveCharacterCollection.GetCharacter(requiredCharacter.Key);
					                                 
					if (availableHeroes.Contains(readyCharacter.Name)) {
						isCharacterAvailable = true;
					}

					if(isCharacterAvailable && Episode.EpisodeType == EpisodeType.Story) {
						readyCharacter.CurrentHealth = readyCharacter.Health;
					}


					if (readyCharacter.CurrentHealth < readyCharacter.Health)
					{
						InjuredCharacterCollection.Add(requiredCharacter.Key, readyCharacter);
					}
					else
					{
						ReadyCharacters.Add(readyCharacter);
					}
				}
				else
				{
					ReadyCharacters.Add(requiredCharacter.Value);
				}
			}

			// With nobody injured, all heal controls are hidden; otherwise they are shown, and the
			// free heal button responds only once the rewarded video service reports it is
			// initialized.
			if(InjuredCharacterCollection.Count <= 0)
			{
				ConfigurationIssuePopupView.HealWithCoinsButton.gameObject.SetActive(false);
				ConfigurationIssuePopupView.HealInfoText.gameObject.SetActive(false);
				ConfigurationIssuePopupView.HealForFreeButton.gameObject.SetActive(false);
			}
			else{
				ConfigurationIssuePopupView.HealWithCoinsButton.gameObject.SetActive(true);
				ConfigurationIssuePopupView.HealInfoText.gameObject.SetActive(true);
				ConfigurationIssuePopupView.HealForFreeButton.gameObject.SetActive(true);
				if(RewardService.IsRewardVideoServiceInitialized())
					{
						ConfigurationIssuePopupView.HealForFreeButton.interactable = true;
					}
				else {
					ConfigurationIssuePopupView.HealForFreeButton.interactable = false;
				}
			}
			SetReadyCharacters();
			SetHealCost(InjuredCharacterCollection);
			SetActiveCollectionSignal.Dispatch(InjuredCharacterCollection);
		}

		private void SetHealCost(IActiveCharacterCollection injuredCharacters)
		{
			// One coin per missing health point, e.g. characters at 120 of 300 and 250 of 300 give
			// 180 + 50 = 230; an empty collection gives 0.
			ConfigurationCost = 0;
			foreach (var injuredCharacter in injuredCharacters.Values)
			{
				ConfigurationCost += injuredCharacter.Health - injuredCharacter.CurrentHealth;
			}
			ConfigurationIssuePopupView.ConfigurationCost.text = ConfigurationCost.ToString();
		}

		private void SetReadyCharacters()
		{
			// Earlier images are destroyed and dropped, so the list holds only this refresh's images.
			foreach (var image in ConfigurationIssuePopupView.CharacterImages)
			{
				Destroy(image.gameObject);
			}
			ConfigurationIssuePopupView.CharacterImages.Clear();
			foreach (var character in ReadyCharacters)
			{
				// Each portrait is a copy of the view's template image, parented to the container
				// without keeping its world position, with its sprite taken from the Shop atlas by
				// character name.
				var image = Instantiate(ConfigurationIssuePopupView.CharacterImage);
				image.sprite = AtlasManager.GetInstance().GetSprite("Shop", character.Name);
				image.transform.SetParent(ConfigurationIssuePopupView.ContainerTransform, false);
				image.gameObject.SetActive(true);
				ConfigurationIssuePopupView.CharacterImages.Add(image);
			}
		}

		/// <summary>
		/// Polls once per frame until load progress reaches 0.95, then hides the popup and the
		/// blocker and clears InProgress so another load can start.
		/// </summary>
		private IEnumerator ProcessOperation(AsyncOperation asyncOperation)
		{
			InProgress = true;
			while (asyncOperation.progress < 0.95f)
			{
				yield return null;
			}
			ConfigurationIssuePopupView.Hide();
			HideMapInputBlockerPopupSignal.Dispatch();
			InProgress = false;
		}

		/// <summary>
		/// The deck is emptied before the ready characters are added to the player, and the spell
		/// popup signal goes out before the popup closes.
		/// </summary>
		public void OnContinueClick()
		{
			Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
			EmptyDeckSignal.Dispatch();
			foreach (var character in ReadyCharacters)
			{
				Player.AddCharacter(character, true);
			}
			SetCharactersOnSpellPopupSignal.Dispatch();
			// Also plays the click sound and stops the repeating refresh; it runs before the story
			// shows, so the blocker the story popup shows stays up.
			OnCloseClick();
			
			if(ShowStoryAfterPopup)
			{
				ShowStorySignal.Dispatch(AreaName);
			}
			else
			{
				ConfigurationIssuePopupView.SpellPopup.SetActive(true);
			}
		}

		/// <summary>
		/// Charges ConfigurationCost only when the player holds at least that many coins, then sets
		/// every required character present in the active collection to full health; characters
		/// absent from it are untouched. With too few coins nothing is charged or healed, but the
		/// coin label and lists are refreshed either way.
		/// </summary>
		public void OnHealClick()
		{
			SendAnalyticsSignal.Dispatch(new EventHit ("HealThroughCoinsActivity", "Heal clicked", "CoinsUser", 1));
			if (Player.Consumables["Coin"] >= ConfigurationCost)
			{
				RemoveFromPlayerConsumablesSignal.Dispatch("Coin", ConfigurationCost);
				foreach (var requiredCharacter in RequiredCharacterCollection)
				{
					if (ActiveCharacterCollection.ContainsKey(requiredCharacter.Key))
					{
						var readyCharacter = ActiveCharacterCollection.GetCharacter(requiredCharacter.Key);
						readyCharacter.CurrentHealth = readyCharacter.Health;
					}
				}		
			}

			ConfigurationIssuePopupView.PlayerCoinsCount.text = Player.Consumables["Coin"].ToString();
			SetCharacters();
		}
	}
}
