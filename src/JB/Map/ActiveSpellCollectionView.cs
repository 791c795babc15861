/*
 * Holds the spell screen's per-spell views, keyed by spell name, and fills them from the
 * mediator's collections. Initialize must run first, since it creates both dictionaries. Active
 * spells get ActiveSpellView instances. Spells in the full collection but not in the active one
 * get InactiveSpellView instances.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using WelraVia.JB.Collection;

namespace WelraVia.JB.Map
{
	public class ActiveSpellCollectionView : View
	{
		public ActiveSpellView ActiveSpellView;
		public InactiveSpellView InactiveSpellView;
		public RectTransform RectTransform;

		internal IDictionary<string, ActiveSpellView> ActiveSpellViews { get; private set; }
		internal IDictionary<string, InactiveSpellView> InActiveSpellViews { get; private set; }
		public Signal PopupClicked { get; set; }

		internal void Initialize()
		{
			ActiveSpellViews = new Dictionary<string, ActiveSpellView>();
			InActiveSpellViews = new Dictionary<string, InactiveSpellView>();
			PopupClicked = new Signal();
		}

		internal void SetCollection(IActiveSpellCollection activeSpellCollection, IPlayer player)
		{
			int i = 0;
			foreach(var kvp in activeSpellCollection)
			{
				Spell spell = kvp.Value;
				ActiveSpellView spellView = ActiveSpellView;

				// The first spell reuses the ActiveSpellView template itself and only later spells
				// get clones, so afterwards the template is the first spell's view.
				if (i != 0) 
				{
					spellView = GameObject.Instantiate(ActiveSpellView);
				}
				i++;
				spellView.Initialize(spell);
				spellView.gameObject.SetActive(true);
				spellView.transform.SetParent(RectTransform, false);
				// A second spell with the same name makes Add throw.
				ActiveSpellViews.Add(spell.Name, spellView);
			}
		}

		internal void SetCollection(ISpellCollection spellCollection, IActiveSpellCollection activeSpellCollection)
		{
			foreach(var kvp in spellCollection)
			{
				if(!activeSpellCollection.ContainsKey(kvp.Key))
				{
					Spell spell = kvp.Value;
					InactiveSpellView spellView = GameObject.Instantiate(InactiveSpellView);

					spellView.Initialize(spell);
					spellView.gameObject.SetActive(true);
					spellView.transform.SetParent(RectTransform, false);

					InActiveSpellViews.Add(spell.Name, spellView);
				}
			}
		}
	}
}
