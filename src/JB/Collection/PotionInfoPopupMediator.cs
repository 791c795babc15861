/*
 * Fills and hides the potion info popup. It listens on SetPotionForInfoSignal, which card
 * mediators dispatch before showing the popup, and copies the card's ItemPack name, description
 * and sprite plus the player's owned count into the view. The close signal hides the popup, and
 * both listeners are removed in OnRemove.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using WelraVia.JB;

namespace WelraVia.JB.Collection
{
	public class PotionInfoPopupMediator : Mediator
	{
		[Inject]
		public PotionInfoPopupView PotionInfoPopupView { get; set; }

		[Inject]
		public IPlayer Player { get; set; }

		[Inject]
        public SetPotionForInfoSignal SetPotionForInfoSignal { get; set; }

		public override void OnRegister ()
		{
			PotionInfoPopupView.Initialize ();
			this.SetPotionForInfoSignal.AddListener (SetPotion);
			PotionInfoPopupView.CloseClickedSignal.AddListener(OnCloseClick);
		}	

		public override void OnRemove()
		{
			PotionInfoPopupView.CloseClickedSignal.RemoveListener (OnCloseClick);
			this.SetPotionForInfoSignal.RemoveListener (SetPotion);
		}

		private void OnCloseClick()
		{
            PotionInfoPopupView.PotionInfoPopup.SetActive(false);
		}

        private void SetPotion(PotionCardView potionCardView)
        {
            ItemPack potion = potionCardView.Potion;
            PotionInfoPopupView.PotionName.text = potion.Name;
            PotionInfoPopupView.LongDescription.text = potion.Description;
            string potionType = potion.Type.ToString();
            // The count lookup uses the pack's Type string, so for an owned amount of 3 the text
            // reads "You Own : 3"; a missing type key makes the indexer throw.
            PotionInfoPopupView.PotionCount.text = "You Own : " + Player.Consumables[potionType].ToString();
            PotionInfoPopupView.PotionImage.sprite = Resources.Load<Sprite>("JB/PotionPackSprites/" + potion.Name);
        }
	}
}
