/*
 * Runs the deck-building screen: it chooses which characters go into the deck and keeps the six
 * deck slots in step. StartDeckCommand's signals reach SetActiveCollection, which makes the view
 * build one card per non-hero character and subscribes to each card's signals, and SetLeftCount,
 * which sets the free-slot count. A click on a card, or on its card in the deck strip, reaches
 * OnDeckItemClick. That method adds the character to or removes it from the Player and the
 * multi-deck, moves deckCount and availablePositions, and then calls AutoDeselect or AutoAvailable
 * to update the other cards' buttons. deckCount counts free slots out of six, and a character with
 * Health of 250 or more uses two. LockedCharacters holds the names whose episode requirement the
 * player's consumables cannot cover.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using WelraVia.JB.Collection;
using WelraVia.JB.MainMenu;
using WelraVia.JB.Episodes;
using JalbeTec.Global.Utilities;
using WelraVia.JB.MultiDeck;

namespace WelraVia.JB.Deck
{
	[Mediates(typeof(ActiveCollectionView))]
	public class ActiveCollectionMediator : Mediator
	{
		/// <summary>
		/// Built only by CheckRequirements, so SetActiveCollection or ResetDeck must run before any
		/// click handler calls Contains on it.
		/// </summary>
		private HashSet<string> LockedCharacters;

		[Inject]
		public IPlayer Player { get; set; }

		[Inject]
		public SetCharacterforLevelupSignal SetCharacterforLevelupSignal { get; set; }

		[Inject]
		public ShowHealPopupSignal ShowHealPopupSignal { get; set; }

		[Inject]
		public IEpisode Episode { get; set; }

		[Inject]
		public IActiveCharacterCollection ActiveCharacterCollection { get; set; }

		[Inject]
		public ActiveCollectionView ActiveCollectionView { get; set; }

		[Inject]
		public SetActiveCollectionSignal SetActiveCollectionSignal { get; set; }

		[Inject]
		public SetLeftCountSignal SetLeftCountSignal { get; set; }

		[Inject]
		public GetCharDeckSignal getCharDeckSignal { get; set; }

		[Inject]
		public IMultiDeck multiDeck { get; set; }

		private bool ExcludedCharactersDisabled { get; set; }

		/// <summary>
		/// Used by OnXOClick; SetLeftCount also writes it.
		/// </summary>
		private int leftCount;
		/// <summary>
		/// Free deck slots, from 0 to 6. Selecting a character lowers it and deselecting raises it.
		/// </summary>
		private int deckCount;

		private int LeftCount
		{
			get { return this.leftCount; }
			set
			{
				this.leftCount = value;
			}
		}

		[Inject]
		public DestroyPrevDeckCards DestroyPrevDeckCards { get; set; }

		/// <summary>
		/// Initialize must run first because it creates ActiveCharacterViews and PopupClicked,
		/// which are used just below. The six true entries are the six slots, all free.
		/// </summary>
		public override void OnRegister()
		{
			this.ActiveCollectionView.Initialize();
			for (var i = 0; i < 6; i++)
			{
				this.ActiveCollectionView.availablePositions.Add(true);
			}
			this.DestroyPrevDeckCards.AddListener(RefreshDeck);
			this.ActiveCollectionView.PopupClicked.AddListener(OnPopupClick);
			this.SetActiveCollectionSignal.AddListener(SetActiveCollection);
			this.SetLeftCountSignal.AddListener(this.SetLeftCount);
			this.ActiveCollectionView.deckCharacterHolder.Clear();

			this.getCharDeckSignal.AddListener(OnDefaultDeck);
		}

		/// <summary>
		/// Each card's three signals are unsubscribed too, matching the subscriptions made in
		/// SetActiveCollection.
		/// </summary>
		public override void OnRemove()
		{
			this.SetLeftCountSignal.RemoveListener(this.SetLeftCount);
			this.ActiveCollectionView.PopupClicked.RemoveListener(OnPopupClick);
			this.SetActiveCollectionSignal.RemoveListener(SetActiveCollection);

			foreach (var entry in this.ActiveCollectionView.ActiveCharacterViews)
			{
				entry.Value.ClickedSignal.RemoveListener(this.OnDeckItemClick);
				entry.Value.HealClickedSignal.RemoveListener(this.OnHealClicked);
				entry.Value.UpgradeClickedSignal.RemoveListener(this.OnUpgradeClicked);
			}
			this.DestroyPrevDeckCards.RemoveListener(RefreshDeck);
			this.getCharDeckSignal.RemoveListener(OnDefaultDeck);
		}

		/// <summary>
		/// Destroys every card and deck card, frees all six slots, then rebuilds from the injected
		/// collection so that new cards get listeners and locks are worked out again.
		/// </summary>
		private void RefreshDeck()
		{
			DestroyDeck();
			SetActiveCollection(ActiveCharacterCollection);
		}

		private void DestroyDeck()
		{
			foreach (var activeCharacterView in this.ActiveCollectionView.ActiveCharacterViews.Values)
			{
				Destroy(activeCharacterView.gameObject);
			}
			this.ActiveCollectionView.ActiveCharacterViews.Clear();

			foreach (DeckCharacterView deckCharacterView in this.ActiveCollectionView.deckCharacterHolder)
			{
				if (deckCharacterView != null)
				{
					Destroy(deckCharacterView.gameObject);
				}
			}
			this.ActiveCollectionView.deckCharacterHolder.Clear();

			// availablePositions must already hold six entries, which OnRegister adds.
			for (int i = 0; i < 6; i++)
			{
				this.ActiveCollectionView.availablePositions[i] = true;
			}

		}

		/// <summary>
		/// The view creates new card instances, so listeners are attached only after SetCollection
		/// returns. Locks are then recomputed for the new set of names.
		/// </summary>
		private void SetActiveCollection(IActiveCharacterCollection activeCharacterCollection)
		{
			this.ActiveCollectionView.SetCollection(activeCharacterCollection, Player);

			foreach (var entry in this.ActiveCollectionView.ActiveCharacterViews)
			{
				entry.Value.ClickedSignal.AddListener(this.OnDeckItemClick);
				entry.Value.HealClickedSignal.AddListener(this.OnHealClicked);
				entry.Value.UpgradeClickedSignal.AddListener(this.OnUpgradeClicked);
			}
			CheckRequirements();
		}

		/// <summary>
		/// The popup is shown before the dispatch so its listener finds it active.
		/// </summary>
		private void OnUpgradeClicked(Character character)
		{
			ActiveCollectionView.UpgradePopup.SetActive(true);
			SetCharacterforLevelupSignal.Dispatch(character);
		}

		/// <summary>
		/// Indices from deckCount up to 5 are marked unavailable. For example, a count of 4 gives
		/// deckCount 4 and sets slots 4 and 5 to false, while a count of 9 gives 6 and marks none.
		/// </summary>
		private void SetLeftCount(int count)
		{
			this.LeftCount = count;
			// Free slots are kept within the six flags, whatever count the caller sends.
			deckCount = System.Math.Min(System.Math.Max(count, 0), 6);

			for (int i = deckCount; i < 6; i++)
			{
				this.ActiveCollectionView.availablePositions[i] = false;
			}
		}

		/// <summary>
		/// Only cards whose XOText says they are out of the deck are changed, so in-deck cards keep
		/// their current button state.
		/// </summary>
		private void SetExcludedCharactersInteractable(bool value)
		{
			this.ExcludedCharactersDisabled = !value;

			foreach (var entry in this.ActiveCollectionView.ActiveCharacterViews)
			{
				var activeCharacterView = entry.Value;
				if (!activeCharacterView.InDeck)
				{
					activeCharacterView.XOButton.interactable = value;
				}
			}
		}

		/// <summary>
		/// With true, only cards outside the deck become clickable. With false, every card is
		/// disabled.
		/// </summary>
		private void DisableInteraction(bool value)
		{
			foreach (var entry in this.ActiveCollectionView.ActiveCharacterViews.Values)
			{
				if (value && !entry.InDeck)
				{
					entry.XOButton.interactable = value;
				}
				else
				{
					entry.XOButton.interactable = false;
				}
			}
		}

		private void OnHealClicked(Character character)
		{
			this.ActiveCollectionView.HealPopup.SetActive(true);
			this.ShowHealPopupSignal.Dispatch(character);
		}

		/// <summary>
		/// Rebuilds the deck from a list by clearing it and selecting each hero through the normal
		/// click path, so health, slot and lock checks apply. A name with no view (a hero, or a
		/// character no longer in the collection) is skipped.
		/// </summary>
		private void OnDefaultDeck(List<Character> characters)
		{
			// Clearing first means each click below takes the select branch for characters still
			// in the collection.
			this.ResetDeck();
			foreach (var character in characters)
			{
				ActiveCharacterView activeCharacterView;
				if (this.ActiveCollectionView.ActiveCharacterViews.TryGetValue(character.Name, out activeCharacterView))
					this.OnDeckItemClick(activeCharacterView);
			}

			if (this.ActiveCollectionView.deckStatusText != null)
			{
				// Here 6 free slots means nothing was selected and 0 means all slots are used.
				if (deckCount == 6)
				{
					this.ActiveCollectionView.deckStatusText.gameObject.SetActive(true);
					this.ActiveCollectionView.deckStatusText.text = "Deck is empty.";
				}
				else if (deckCount == 0)
				{
					this.ActiveCollectionView.deckStatusText.gameObject.SetActive(true);
					this.ActiveCollectionView.deckStatusText.text = "Deck is full.";
				}
				else
				{
					this.ActiveCollectionView.deckStatusText.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Called after a selection. With one free slot or fewer, two-slot characters (Health of
		/// 250 or more) are disabled. With none free, every card is disabled and the full message
		/// is shown.
		/// </summary>
		private void AutoDeselect()
		{
			Debug.Log("Deck count is + " + deckCount);

			if (deckCount <= 1)
			{
				foreach (var entry in this.ActiveCollectionView.ActiveCharacterViews)
				{
					if (entry.Value.Character.Health >= 250)
					{
						entry.Value.XOButton.interactable = false;
					}
				}
			}
			if (deckCount <= 0)
			{

				if (this.ActiveCollectionView.deckStatusText != null)
				{
					this.ActiveCollectionView.deckStatusText.gameObject.SetActive(true);
					this.ActiveCollectionView.deckStatusText.text = "Deck is full.";
				}

				foreach (var entry in this.ActiveCollectionView.ActiveCharacterViews)
				{
					entry.Value.XOButton.interactable = false;
				}
			}
			else
			{
				if (this.ActiveCollectionView.deckStatusText != null)
				{
					this.ActiveCollectionView.deckStatusText.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Called after a deselection. Cards outside the deck become clickable unless they need two
		/// slots and fewer than two are free. Cards in the deck stay disabled.
		/// </summary>
		private void AutoAvailable()
		{
			if (deckCount == 6)
			{
				if (this.ActiveCollectionView.deckStatusText != null)
				{
					this.ActiveCollectionView.deckStatusText.gameObject.SetActive(true);
					this.ActiveCollectionView.deckStatusText.text = "Deck is empty.";
				}
			}
			else
			{
				if (this.ActiveCollectionView.deckStatusText != null)
				{
					this.ActiveCollectionView.deckStatusText.gameObject.SetActive(false);
				}
			}


			if (deckCount <= 6)
			{
				foreach (var entry in this.ActiveCollectionView.ActiveCharacterViews)
				{
					if (!entry.Value.inDeck)
					{
						if (entry.Value.Character.Health < 250 || deckCount >= 2)
						{
							Debug.Log(entry.Value.Name.text + " not Item");
							entry.Value.XOButton.interactable = true;
						}


					}
					else
					{
						Debug.Log(entry.Value.Name.text + " Item");
						entry.Value.XOButton.interactable = false;
					}
				}
			}
		}


		/// <summary>
		/// Empties the deck: all six slots free, deck cards destroyed, heroes in the deck taken out
		/// of the player, the multi-deck cache and their reservations, every hero selectable again,
		/// and the lock set worked out afresh.
		/// </summary>
		private void ResetDeck()
		{
			// With 6, deckCount becomes 6 and the marking loop in SetLeftCount has nothing to do.
			this.SetLeftCount(6);
			foreach (DeckCharacterView deckCharacterView in this.ActiveCollectionView.deckCharacterHolder)
			{
				if (deckCharacterView == null)
				{
					continue;
				}
				Destroy(deckCharacterView.gameObject);
			}
			this.ActiveCollectionView.deckCharacterHolder.Clear();
			foreach (var entry in this.ActiveCollectionView.ActiveCharacterViews.Values)
			{
				if (entry.inDeck)
				{
					Player.RemoveCharacter(entry.Character);
					multiDeck.RemoveAlteredCharacter(entry.Character.Name);
					this.Player.ResetCachedConsumables(entry.Character.Name);
				}
				entry.inDeck = false;
				entry.XOButton.interactable = true;
			}
			// Cached consumables were released above, so locks are worked out again.
			CheckRequirements();
		}

		/// <summary>
		/// The slider holds CurrentHealth against Health, so a character below half health can be
		/// neither added nor removed. The slot label is still refreshed in that case.
		/// </summary>
		private void OnDeckItemClick(ActiveCharacterView activeCharacterView)
		{
			if (activeCharacterView.HealthSlider.value >= (activeCharacterView.HealthSlider.maxValue / 2))
			{
				var name = activeCharacterView.Character.Name;
				if (activeCharacterView.inDeck == false)
				{
					if (!this.LockedCharacters.Contains(name))
					{
						// A two-slot character needs at least two free slots, and any character
						// needs at least one.
						if(activeCharacterView.Character.Health >= 250 && deckCount <= 1)
						{
							return;
						}
						if(deckCount < 1)
						{
							return; 
						}
						GameObject audioSource = (GameObject)Resources.Load("AudioPrefabs/Select");
						Instantiate ( audioSource ) ; 
						Player.AddCharacter(activeCharacterView.Character);
						multiDeck.AddAlteredCharacter(name);
						if(activeCharacterView.Character.Health >= 250)
						{
							// Slots fill from index 0 upward. For example, with 6 free, a
							// 300-health character marks slot 0, then slot 1, and leaves 4 free.
							this.ActiveCollectionView.availablePositions[6-deckCount] = false;
							deckCount--;
						}
						this.ActiveCollectionView.availablePositions[6-deckCount] = false;
						deckCount--;
						// The requirement's consumables are reserved for this character in the
						// player's cache after it joins the deck.
						Requirement requirement = GetRequirement(name);
						activeCharacterView.XOButton.interactable = false;
						activeCharacterView.inDeck = true;
						this.ActiveCollectionView.SetDeckCard(activeCharacterView);
						Debug.Log(deckCount + " ==> Left Count");
						if (requirement != null)
						{
							this.Player.AddToCachedConsumables(name, requirement);

						}
						AutoDeselect();
					}
				}
				else
				{
					GameObject audioSource = (GameObject)Resources.Load("AudioPrefabs/Deselect");
					Instantiate ( audioSource ) ; 
					Player.RemoveCharacter(activeCharacterView.Character);
					multiDeck.RemoveAlteredCharacter(name);
					if(activeCharacterView.Character.Health >= 250)
					{
						// The exact reverse of the select path. With 4 free, a two-slot character
						// frees slot 1, then slot 0, and leaves 6 free.
						deckCount++;
						this.ActiveCollectionView.availablePositions[6-deckCount] = true;
					}
					deckCount++;
					this.ActiveCollectionView.availablePositions[6-deckCount] = true;
					activeCharacterView.XOButton.interactable = true;
					activeCharacterView.inDeck = false;

					AutoAvailable();

					// Releases the consumables that were reserved when the character was selected.
					this.Player.ResetCachedConsumables(name);
				}
			}
			if (this.ActiveCollectionView.slotcountText != null)
			{
				// Shows used slots. For example, 2 free slots gives "4 / 6".
				this.ActiveCollectionView.slotcountText.text = GlobalUtilities.StringBuilder((6 - deckCount).ToString(), " / 6");
			}
			
		}
		/// <summary>
		/// A second selection path that tracks membership through XOText and LeftCount and uses
		/// InGameHealth of 300 as the two-slot threshold. Its final dispatch reaches SetLeftCount
		/// when that listener is registered, which resets deckCount to the new LeftCount.
		/// </summary>
		private void OnXOClick(ActiveCharacterView activeCharacterView)
		{
			
			if (activeCharacterView.HealthSlider.value >= (activeCharacterView.HealthSlider.maxValue / 2))
			{
				var name = activeCharacterView.Character.Name;
				if (!activeCharacterView.InDeck)
				{
					if (!this.LockedCharacters.Contains(name))
					{
						GameObject audioSource = (GameObject)Resources.Load("AudioPrefabs/Select");
			Instantiate ( audioSource ) ; 
						activeCharacterView.SetXOText();
						Player.AddCharacter(activeCharacterView.Character);
						multiDeck.AddAlteredCharacter(name);
						if(activeCharacterView.Character.InGameHealth >= 300)
						{
							LeftCount--;
						}
						LeftCount--;
						Requirement requirement = GetRequirement(name);
						activeCharacterView.XOButton.interactable = false;
						this.ActiveCollectionView.SetDeckCard(activeCharacterView);
						Debug.Log(LeftCount + " ==> Left Count");
						if (requirement != null)
						{
							this.Player.AddToCachedConsumables(name, requirement);

						}

						foreach (var entry in this.ActiveCollectionView.ActiveCharacterViews)
						{
							// Once a single slot is left, every two-slot character is disabled.
							if (this.LeftCount == 1 && entry.Value.Character.InGameHealth >= 300)
							{
								entry.Value.XOButton.interactable = false;
							}
						}

					}
					else
					{
						Debug.Log("You don't meet requirements to include " + name);
					}
				}
				else
				{
					GameObject audioSource = (GameObject)Resources.Load("AudioPrefabs/Deselect");
			Instantiate ( audioSource ) ; 
					activeCharacterView.SetXOText();
					Player.RemoveCharacter(activeCharacterView.Character);
					multiDeck.RemoveAlteredCharacter(name);
					if(activeCharacterView.Character.InGameHealth >= 300)
					{
						LeftCount++;
					}
					LeftCount++;
					activeCharacterView.XOButton.interactable = true;
					this.Player.ResetCachedConsumables(name);
				}
				this.SetLeftCountSignal.Dispatch(this.leftCount);
			}
		}
		private void ShowErrorPopup()
		{
			this.ActiveCollectionView.DeckErrorPopup.SetActive(true);
		}

		public void OnPopupClick()
		{
			this.ActiveCollectionView.DeckErrorPopup.SetActive(false);
		}

		/// <summary>
		/// A character is locked when it has an episode requirement and the player holds fewer of
		/// that consumable than the count needed. A missing consumable counts as 0.
		/// </summary>
		private void CheckRequirements()
		{
			this.LockedCharacters = new HashSet<string>();
			foreach (var entry in this.ActiveCollectionView.ActiveCharacterViews)
			{
				string name = entry.Key;
				Requirement requirement = this.GetRequirement(name);
				if (requirement != null)
				{
					int remainingCount = 0;
					this.Player.Consumables.TryGetValue(requirement.Name, out remainingCount);
					if (remainingCount < requirement.Count)
					{
						this.LockedCharacters.Add(name);
					}
				}
			}
		}

		/// <summary>
		/// Returns the first requirement naming this character, or null when none does.
		/// </summary>
		private Requirement GetRequirement(string character)
		{
			foreach (var requirement in this.Episode.Requirements)
			{
				if (requirement.Character == character)
				{
					return requirement;
				}
			}
			return null;
		}
	}
}
