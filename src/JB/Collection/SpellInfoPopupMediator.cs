/*
 * Fills the spell info popup from the card sent on SetSpellForInfoSignal and hides it on the
 * view's close signal; both listeners are added on register and removed in OnRemove. The name,
 * description and sprite come from the card's Spell, and the sprite path drops spaces from the
 * name, as the card view does.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using WelraVia.JB;
using Welravia.Analytics;

namespace WelraVia.JB.Collection
{
	public class SpellInfoPopupMediator : Mediator
	{
		[Inject]
		public SpellInfoPopupView SpellInfoPopupView { get; set; }

		[Inject]
		public SetSpellForInfoSignal SetSpellForInfoSignal { get; set; }

		[Inject]
		public SendAnalyticsSignal SendAnalyticsSignal { get; set; }

		public override void OnRegister ()
		{
			// Creates CloseClickedSignal, so it must come before the listener is added.
			SpellInfoPopupView.Initialize ();
			SetSpellForInfoSignal.AddListener (SetSpell);
			SpellInfoPopupView.CloseClickedSignal.AddListener(OnCloseClick);
		}	

		public override void OnRemove()
		{
			SpellInfoPopupView.CloseClickedSignal.RemoveListener (OnCloseClick);
			SetSpellForInfoSignal.RemoveListener (SetSpell);
		}

		private void OnCloseClick()
		{
			SpellInfoPopupView.SpellInfoPopup.SetActive(false);
		}

		private void SetSpell(SpellCardView spellCardView)
		{
			Spell spell = spellCardView.Spell;
			SpellInfoPopupView.SpellName.text = spell.Name;
			SpellInfoPopupView.LongDescription.text = spell.Description;
			SpellInfoPopupView.SpellImage.sprite = Resources.Load<Sprite>("SpellSprites/" + spell.Name.Replace(" ", String.Empty));
		}
	}
}
