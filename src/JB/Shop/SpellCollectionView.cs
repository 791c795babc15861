/*
 * Builds the shop's spell card list under RectTransform: one card for each spell in the catalogue
 * that is not in the active collection, followed by a coming-soon card. The scene's SpellView
 * template is reused as the first card, and clones are made for the rest.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using WelraVia.JB.Collection;

namespace WelraVia.JB.Shop {
	public class SpellCollectionView : View {
		public RectTransform RectTransform;
		public GameObject MoreSpellsComingSoonCard;
		public GameObject PurchaseSpellsConfirmationPopup;

		internal IDictionary<string, SpellView> CardViews { get; set; }
		
		public SpellView SpellView;

		internal void Initialize() {
			CardViews = new Dictionary<string, SpellView> ();
		}
		
		/// <summary>
		/// A catalogue of 3 spells with 1 already owned gives 2 cards: the template itself plus one
		/// clone. If all are owned, the template is left untouched and CardViews stays empty. The
		/// ownership check uses the catalogue key, but CardViews is keyed by spell.Name, and a
		/// repeated name makes Dictionary.Add throw.
		/// </summary>
		internal void SetCollection(ISpellCollection spellCollection,IActiveSpellCollection activeSpellCollection) {
			int siblingIndex = 0;
			foreach (KeyValuePair <string,Spell> entry  in spellCollection){
				if(!activeSpellCollection.ContainsKey(entry.Key))
				{
					Spell spell = entry.Value;
					SpellView spellCardView = SpellView;
					if (siblingIndex >= 1) {
						spellCardView = Instantiate(SpellView);
					}
					siblingIndex++;
					spellCardView.Initialize (spell);
					spellCardView.gameObject.SetActive(true);
					spellCardView.transform.SetParent (RectTransform, false);
					CardViews.Add (spell.Name, spellCardView);
				}
			}
			// A fresh copy of the coming-soon card is appended after the loop, so it sits after
			// the spell cards.
			GameObject comingSoonCard = Instantiate(MoreSpellsComingSoonCard);
			comingSoonCard.transform.SetParent (RectTransform, false);
			comingSoonCard.gameObject.SetActive (true);
		}
	}
}
