/*
 * On registration, initializes the spell collection view, fills it from the active spell
 * collection, and subscribes OnClick to each card view's click signal. A click dispatches the
 * clicked card through SetSpellForInfoSignal and then shows that card's info popup. OnRemove
 * unsubscribes from the same card views, so each card stops calling into this mediator once it is
 * removed.
 */
using UnityEngine;
using System.Collections.Generic;

using strange.extensions.mediation.impl;

using WelraVia.JB.Persistence;

namespace WelraVia.JB.Collection
{
	public class SpellCollectionMediator : Mediator
	{
		public SpellCollectionMediator ()
		{
		}

		[Inject] public IPlayer Player { get; set; }
		[Inject] public IActiveSpellCollection ActiveSpellCollection{ get; set; }
		[Inject] public SpellCollectionView SpellCollectionView { get; set; }
		[Inject] public SetSpellForInfoSignal SetSpellForInfoSignal{ get; set; }

		public override void OnRegister ()
		{
			// Initialize runs before SetCardCollection, so the view is prepared before it is
			// filled and its CardViews are enumerated.
			SpellCollectionView.Initialize ();
			SetCardCollection (ActiveSpellCollection);
		}

		public override void OnRemove ()
		{
			foreach (KeyValuePair<string, SpellCardView> pair in SpellCollectionView.CardViews) {
				pair.Value.ClickedSignal.RemoveListener (OnClick);
			}
		}

		private void SetCardCollection (IActiveSpellCollection spellCollection)
		{
			SpellCollectionView.SetCollection (ActiveSpellCollection);

			// CardViews is read after SetCollection, so listeners attach to the card views that
			// the collection produced.
			foreach (KeyValuePair<string, SpellCardView> pair in SpellCollectionView.CardViews) {
				pair.Value.ClickedSignal.AddListener (OnClick);
			}
		}

		private void OnClick (SpellCardView spellCardView)
		{
			// The card is dispatched for info before its popup becomes active.
			SetSpellForInfoSignal.Dispatch (spellCardView);
			spellCardView.SpellInfoPopup.SetActive (true);

		}
	}
}
