/*
 * Shows the player's consumables as potion cards and opens a potion's info popup when its card is
 * clicked. OnRegister builds the cards, then for each card looks up its ItemPack by key in the
 * injected potion collection and hooks the click; OnRemove unhooks them. A click dispatches
 * SetPotionForInfoSignal before showing the popup, so the popup is filled first.
 */
using Welravia.Analytics;
using Newtonsoft.Json.Schema;
using strange.extensions.mediation.impl;
using WelraVia.Analytics;

namespace WelraVia.JB.Collection
{
	public class CollectionPotionMediator : Mediator
	{
        public CollectionPotionMediator()
		{
		}


		[Inject]
        public IPlayer Player { get; set;}

		[Inject]
        public CollectionPotion CollectionPotion { get; set; }

		[Inject]
        public IPotions PotionCollection{ get; set;}

		[Inject]
		public SetPotionForInfoSignal SetPotionForInfoSignal { get; set; }

		public override void OnRegister ()
		{
            CollectionPotion.SetCollection(Player.Consumables);
            foreach (var pair in CollectionPotion.CardViews)
            {
                // GetPack yields null when a consumable key has no matching pack.
                pair.Value.Potion = PotionCollection.GetPack(pair.Key);
                pair.Value.ClickedSignal.AddListener(OnClick);
            }
		}	

		public override void OnRemove()
		{
            foreach (var pair in CollectionPotion.CardViews)
            {
                pair.Value.ClickedSignal.RemoveListener(OnClick);
            }
		}


        private void SetCardCollection(IPotions potionCollection)
        {
        }

        private void OnClick(PotionCardView potionCardView)
        {
            SetPotionForInfoSignal.Dispatch (potionCardView);
            potionCardView.PotionInfoPopup.SetActive (true);
        }
	}
}
