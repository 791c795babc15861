/*
 * A clickable potion card that dispatches itself on ClickedSignal. Potion is assigned from
 * outside, and Initialize must run before any click because it only creates the signal.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Collection
{
	public class PotionCardView : View {
		internal strange.extensions.signal.impl.Signal<PotionCardView> ClickedSignal { get; set; }
        internal ItemPack Potion;

        public Text PotionCardName;
        public Image PotionCardImage;
        public Text PotionDescription;
        public Text PotionCount;
		public GameObject PotionInfoPopup;

		internal void Initialize()
		{
			ClickedSignal = new Signal<PotionCardView>();
		}

		public void OnPotionCardClick()
		{
			ClickedSignal.Dispatch (this);
		}

	}
}
