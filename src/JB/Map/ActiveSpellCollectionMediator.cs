/*
 * Lets the player move spells in and out of the deck, with room for two picks. OnRegister builds
 * active and inactive spell views from the injected collections and wires each active view's click
 * to OnXOClick. OnXOClick adds the spell to, or removes it from, the player and the multi-deck,
 * and adjusts the remaining count. When the count reaches zero, spells not in the deck stop taking
 * clicks until one is removed. The default-deck signal replays clicks for a list of spells.
 */
using strange.extensions.mediation.impl;
using WelraVia.JB.Collection;
using System.Collections.Generic;
using Welravia.Analytics.Models;
using Welravia.Analytics;
using UnityEngine;
using WelraVia.JB.Episodes;
using WelraVia.JB.MultiDeck;
using WelraVia.JB.Main;
using UnityEngine.UI;

namespace WelraVia.JB.Map	
{
	public class ActiveSpellCollectionMediator : Mediator
	{
		[Inject] public IPlayer Player { get; set; }
		[Inject] public IEpisode Episode { get; set; }
		[Inject] public IActiveSpellCollection ActiveSpellCollection { get; set; }
		[Inject] public ISpellCollection SpellCollection { get; set; }
		[Inject] public ActiveSpellCollectionView ActiveSpellCollectionView { get; set; }
		[Inject] public GetSpellDeckSignal getSpellDeckSignal { get; set; }
		[Inject] public IMultiDeck multiDeck { get; set; }
		[Inject] public UpdateSpellDeckSignal UpdateSpellDeckSignal { get; set; }

		private HashSet<string> LockedSpells;
		private int leftCount;

		public override void OnRegister()
		{
			// Set on the field, not through LeftCount, so registering never changes button
			// interactivity. Two adds from an empty deck bring it to zero and lock the rest.
			leftCount = 2;
			ActiveSpellCollectionView.Initialize();

			SetCollections(ActiveSpellCollection, SpellCollection);
			getSpellDeckSignal.AddListener(OnDefaultDeck);
			// An unlocked spell gets a new active view, wired to clicks, and hides its inactive view;
			// the spell must already have an inactive view, or the indexer throws.
			UpdateSpellDeckSignal.AddListener(OnSpellUnlock);
		}

		public override void OnRemove()
		{
			UpdateSpellDeckSignal.RemoveListener(OnSpellUnlock);
			getSpellDeckSignal.RemoveListener(OnDefaultDeck);
		}

		private void OnSpellUnlock(Spell spell)
		{
			ActiveSpellView spellView = GameObject.Instantiate(ActiveSpellCollectionView.ActiveSpellView);
			spellView.Initialize(spell);
			spellView.ClickedSignal.AddListener(OnXOClick);
			spellView.gameObject.SetActive(true);
			spellView.transform.SetParent(ActiveSpellCollectionView.RectTransform, false);
			ActiveSpellCollectionView.ActiveSpellViews.Add(spell.Name, spellView);

			ActiveSpellCollectionView.InActiveSpellViews[spell.Name].gameObject.SetActive(false);
		}

		/// <summary>
		/// Each listed spell must already have an active view, or the indexer throws. Because
		/// OnXOClick toggles, a listed spell that is already in the deck is taken out rather than
		/// added.
		/// </summary>
		private void OnDefaultDeck(List<Spell> spells)
		{
			Debug.Log("I am in spell");
			foreach(Spell spell in spells)
			{
				ActiveSpellView activeSpellView = ActiveSpellCollectionView.ActiveSpellViews[spell.Name];
				OnXOClick(activeSpellView);
				
			}
		}

		private bool ExcludedSpellsDisabled { get; set; }

		/// <summary>
		/// Example: from 2, two adds bring it to 0 and lock every view not in the deck. One removal
		/// brings it to 1, and since ExcludedSpellsDisabled is then true, those views unlock again.
		/// </summary>
		private int LeftCount
		{
			get
			{
				return leftCount;
			}

			set
			{
				leftCount = value;
				if(leftCount == 0)
				{
					SetExcludedSpellsInteractable(false);
				}
				else if(ExcludedSpellsDisabled)
				{
					SetExcludedSpellsInteractable(true);
				}
			}
		}

		private void SetCollections(IActiveSpellCollection activeSpellCollection, ISpellCollection spellCollection)
		{
			ActiveSpellCollectionView.SetCollection(activeSpellCollection, Player);
			ActiveSpellCollectionView.SetCollection(spellCollection, activeSpellCollection);

			foreach(var activeSpellView in ActiveSpellCollectionView.ActiveSpellViews)
			{
				// Views created later for unlocked spells are wired in OnSpellUnlock.
				activeSpellView.Value.ClickedSignal.AddListener(OnXOClick);
			}
		}

		private void SetExcludedSpellsInteractable(bool value)
		{
			ExcludedSpellsDisabled = !value;

			foreach(var activeSpellView in ActiveSpellCollectionView.ActiveSpellViews)
			{
				ActiveSpellView spell = activeSpellView.Value;
				if(!spell.InDeck)
				{
					spell.XOButton.interactable = value;
				}
			}
		}

		/// <summary>
		/// The branch follows InDeck as read before SetXOText flips it, so a view showing X is
		/// added and one showing In Deck is removed.
		/// </summary>
		private void OnXOClick(ActiveSpellView activeSpellView)
		{
			if(activeSpellView == null)
				return;

			string spellName = activeSpellView.Spell.Name;
			if(!activeSpellView.InDeck)
			{
				activeSpellView.SetXOText();
				Player.AddSpell(activeSpellView.Spell);

				multiDeck.AddAlteredSpell(spellName);
				LeftCount--;
				activeSpellView.transform.scaleTo(0.2f, 1.1f, false);
				UnityEngine.GameObject.Instantiate(Resources.Load("AudioPrefabs/Select"));
			}
			else
			{
				activeSpellView.SetXOText();
				Player.RemoveSpell(activeSpellView.Spell);
				multiDeck.RemoveAlteredSpell(spellName);
				LeftCount++;

				activeSpellView.XOButton.interactable = true;
                Player.ResetCachedConsumables(spellName);
				activeSpellView.transform.scaleTo(0.2f, 1.0f, false);
				UnityEngine.GameObject.Instantiate(Resources.Load("AudioPrefabs/Deselect"));
			}
		}
	}
}
