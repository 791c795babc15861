/*
 * Builds one card per active spell, reusing the template card for the first and clones for the
 * rest. Each card shows the spell's name, its CardType as the description and a sprite, and is
 * stored in CardViews by spell name. Initialize must run first to create CardViews.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelraVia.JB.Collection
{
	public class SpellCollectionView : View
	{

		internal IDictionary<string, SpellCardView> CardViews { get; set; }

		public RectTransform ContainerTransform;
		public SpellCardView SpellCardView;

		internal void Initialize()
		{
			CardViews = new Dictionary<string, SpellCardView>();
		}

		internal void SetCollection(IActiveSpellCollection activeSpellCollection)
        {
			int count = 0;
			foreach (var pair in activeSpellCollection) {

				Spell spell = pair.Value;
				SpellCardView spellCardView;
				if (count == 0) {
					spellCardView = SpellCardView;
				} else {
					spellCardView = GameObject.Instantiate (SpellCardView);
				}
				count++;

				spellCardView.SpellCardName.text = spell.Name;
				// Spaces are stripped for the sprite path, so "Fire Ball" loads
				// "SpellSprites/FireBall".
				spellCardView.SpellCardImage.sprite = Resources.Load<Sprite>("SpellSprites/" + spell.Name.Replace(" ", String.Empty));
				spellCardView.SpellDescription.text = spell.CardType;
				spellCardView.Initialize (spell);
				spellCardView.transform.SetParent (ContainerTransform, false);
				spellCardView.gameObject.SetActive (true);
				CardViews.Add (spell.Name, spellCardView);
			}

		}
	}
}
