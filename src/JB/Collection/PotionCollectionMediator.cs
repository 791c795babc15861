/*
 * Shows every pack of the injected potion collection as a card and opens the potion info popup on
 * a click. Initialize must run before the cards are built, because it creates CardViews; each
 * built card's click is then hooked, and OnRemove unhooks them. A click first dispatches
 * SetPotionForInfoSignal, letting PotionInfoPopupMediator fill the popup, and then activates it.
 */
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using Newtonsoft.Json.Schema;
using Welravia.Analytics;
using WelraVia.Analytics;

namespace WelraVia.JB.Collection
{
	public class PotionCollectionMediator : Mediator
	{
		public PotionCollectionMediator()
		{
		}

		[Inject]
		public IPlayer Player { get; set;}

		[Inject]
		public IPotions PotionCollection{ get; set;}

		[Inject]
		public PotionCollectionView PotionCollectionView { get; set; }

		[Inject]
		public SetPotionForInfoSignal SetPotionForInfoSignal { get; set; }

		public override void OnRegister ()
		{
            PotionCollectionView.Initialize ();
			SetCardCollection (PotionCollection);
		}	

		public override void OnRemove()
		{
            foreach (var pair in PotionCollectionView.CardViews)
            {
                pair.Value.ClickedSignal.RemoveListener(OnClick);
            }
		}


        private void SetCardCollection(IPotions potionCollection)
        {
            PotionCollectionView.SetCollection (PotionCollection);
            foreach (var pair in PotionCollectionView.CardViews)
            {
                pair.Value.ClickedSignal.AddListener(OnClick);
            }
        }

        private void OnClick(PotionCardView potionCardView)
        {
            SetPotionForInfoSignal.Dispatch (potionCardView);
            potionCardView.PotionInfoPopup.SetActive (true);
        }
	}
}
