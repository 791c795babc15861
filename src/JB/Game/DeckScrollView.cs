/*
 * Holds a scrolling list of deck cards, one per character name. Initialize must run before
 * AddCharacter, which clones the card template under the container only for a name it has not seen
 * yet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Game
{
	public class DeckScrollView: View
	{
		public RectTransform ContainerTransform;

		public DeckCardView DeckCardView;

		internal IDictionary<string, DeckCardView> CardViews { get; set; }

		internal void Initialize()
		{
			CardViews = new Dictionary<string, DeckCardView>();
		}

		internal void AddCharacter(CharacterView character)
		{
			// Cards stay in the dictionary even after they hide on death, so a character with the
			// same name never gets a second card.
			if (!CardViews.ContainsKey(character.Character.Name))
			{
				var cardView = Instantiate(DeckCardView) as DeckCardView;
				cardView.Initialize(character);
				// Passing false keeps the clone's local layout instead of its world position.
				cardView.transform.SetParent(ContainerTransform,false);
				cardView.gameObject.SetActive(true);
				CardViews.Add(character.Character.Name, cardView);
			}
		}

	}
}
