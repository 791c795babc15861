/*
 * Backs a potion purchase confirmation popup: it holds the UI fields, and its purchase and close
 * button handlers relay clicks through two parameterless signals.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using WelraVia.JB.Collection;

namespace WelraVia.JB.Shop{
    public class PurchaseConfirmationPopupView : View {
		public Image PotionImage;
		public Text PotionCost;
		public Text PotionCount;
		public Text Description;
		public Text Name;

		internal PotionView PotionView;
        internal Signal PurchaseClickedSignal;
		internal Signal CloseClickedSignal;

		public GameObject NotEnoughCoinsPopup;
		
		/// <summary>
		/// Creates both signals, so it must run before anyone subscribes to them or a button is
		/// clicked; calling it again replaces the signals and drops earlier listeners.
		/// </summary>
		internal void Initialize() {
			PurchaseClickedSignal = new Signal ();
			CloseClickedSignal = new Signal ();
		}
		
		public void OnPurchaseClick() {
			PurchaseClickedSignal.Dispatch ();
		}
		
		public void OnCloseClick() {
			CloseClickedSignal.Dispatch ();
		}
    }
}
