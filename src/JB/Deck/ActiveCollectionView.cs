/*
 * Builds and holds the deck screen's cards. SetCollection replaces the character cards with one
 * per collection entry that is not an available hero card, keyed by character name. SetDeckCard
 * adds a small card to the deck strip for a chosen character. availablePositions, a list of six
 * free flags kept by the mediator, is painted onto the matching slot images in availablepositions.
 * The mediator reads ActiveCharacterViews and deckCharacterHolder directly and subscribes to
 * PopupClicked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using WelraVia.JB.Collection;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace WelraVia.JB.Deck
{
	public class ActiveCollectionView : View
	{
		public Text slotcountText;
		public Text deckStatusText;
		public GameObject HealPopup;
		public GameObject UpgradePopup;
		public GameObject DeckErrorPopup;
		public ActiveCharacterView ActiveCharacterView;
		public DeckCharacterView DeckCharacterView;
		public RectTransform RectTransform;
		public RectTransform DeckCharacterRect;

		public GridLayoutGroup GridLayoutGroup;
		public List<DeckCharacterView> deckCharacterHolder = new List<DeckCharacterView>();

		/// <summary>
		/// Slot images, painted in the same order as the flags in availablePositions.
		/// </summary>
		public List<Image> availablepositions = new List<Image>();
		public List<bool> availablePositions = new List<bool>();

		internal IDictionary<string, ActiveCharacterView> ActiveCharacterViews { get; private set; }

		public Signal PopupClicked { get; set; }

		[Inject]
		public ICharacterCollectionsService CharacterCollectionsService { get; set; }

		[Inject]
		public IPlayer Player { get; set; }

		[Inject]
		public ICharacterCollection characterCollection { get; set; }

		internal void Initialize()
		{
			this.ActiveCharacterViews = new Dictionary<string, ActiveCharacterView>();
			this.PopupClicked = new Signal();
		}


		/// <summary>
		/// A free slot is painted white and a used slot green. The image list needs at least as
		/// many entries as the flag list once it is not empty.
		/// </summary>
		internal void updateAvailablePositionImageColor()
		{
			if (this.availablepositions.Count > 0)
			{
				for (int i = 0; i < this.availablePositions.Count; i++)
				{
					if (this.availablePositions[i] == true)
					{
						this.availablepositions[i].color = Color.white; 
					}
					else
					{
						this.availablepositions[i].color = Color.green;
					}
				}
			}
		}

		/// <summary>
		/// For example, 7 cards in 3 columns with cells 200 high and spacing 10 give 3 rows of 220,
		/// so the container is 660 high, measured from its top edge.
		/// </summary>
		internal void SetProperHeight(int activeCharactersCount)
		{
			var numberOfRows = Mathf.CeilToInt((float)activeCharactersCount / (float)this.GridLayoutGroup.constraintCount);
			var paddingLength = this.GridLayoutGroup.spacing.y;
			var itemHeight = this.GridLayoutGroup.cellSize.y;
			var realHeight = numberOfRows * (itemHeight + (paddingLength * 2));
			this.RectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, realHeight);
		}

		/// <summary>
		/// Old cards are only deactivated, not destroyed, before the dictionary is cleared.
		/// </summary>
		internal void SetCollection(IActiveCharacterCollection activeCollection, IPlayer player)
		{
			var availableHeroCards = this.CharacterCollectionsService.GetAllAvailableHeroCards(characterCollection);

			foreach (var entry in this.ActiveCharacterViews)
			{
				entry.Value.gameObject.SetActive(false);
			}
			this.ActiveCharacterViews.Clear();
			// Deck cards belong to the old views, so they go with them; a card may already be
			// destroyed by its own click.
			foreach (DeckCharacterView deckCharacterView in this.deckCharacterHolder)
			{
				if (deckCharacterView != null)
				{
					Destroy(deckCharacterView.gameObject);
				}
			}
			this.deckCharacterHolder.Clear();

			if (activeCollection != null)
			{
				foreach (var entry in activeCollection)
				{
					var character = entry.Value;

					// Characters that are available hero cards get no card, so clicks and
					// default-deck loading can never reach them.
					if (availableHeroCards.Contains(character.Name))
					{
						continue;
					}
					var activeCharacterView = GameObject.Instantiate(this.ActiveCharacterView);
					// Initialize runs before the listeners are added by the mediator. Parenting
					// with false keeps the prefab's local layout inside this container.
					activeCharacterView.Initialize(character);
					activeCharacterView.gameObject.SetActive(true);
					activeCharacterView.transform.SetParent(this.RectTransform, false);
					// The dictionary key is the character name, so two entries with the same name
					// would make Add throw.
					this.ActiveCharacterViews.Add(character.Name, activeCharacterView);
				}
			}
			updateAvailablePositionImageColor();
		}

		/// <summary>
		/// Matching cards are destroyed but stay in deckCharacterHolder. Later loops skip them
		/// through Unity's null check on destroyed objects.
		/// </summary>
		internal void RemoveDeckCards(ActiveCharacterView activeCharacter)
		{
			if (activeCharacter != null)
			{
				if (this.deckCharacterHolder != null)
				{
					foreach (DeckCharacterView deckCharacterView in this.deckCharacterHolder)
					{
						if (deckCharacterView.ActiveCharacterView.Character.Name == activeCharacter.Character.Name)
						{
							if (deckCharacterView != null)
							{
								Destroy(deckCharacterView.gameObject);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the deck card.
		/// </summary>
		/// <param name="activeCharacter">Active character view.</param>
		internal void SetDeckCard(ActiveCharacterView activeCharacter)
		{
			if (activeCharacter != null)
			{
				if (this.DeckCharacterView != null)
				{
					// The card's links are set before Initialize, which reads both of them.
					var deckCharacterView = GameObject.Instantiate(this.DeckCharacterView);
					// Initialize parents the card under this rect, the deck strip.
					deckCharacterView.RectTransform = this.DeckCharacterRect;
					deckCharacterView.ActiveCharacterView = activeCharacter;
					deckCharacterView.Initialize();
					if (!this.deckCharacterHolder.Contains(deckCharacterView))
					{
						this.deckCharacterHolder.Add(deckCharacterView);
						deckCharacterView.gameObject.SetActive(true);
					}
				}
			}
		}
		public void OnPopupClick()
		{
			this.PopupClicked.Dispatch();
		}
	}
}
