/*
 * Holds the coin-pack confirmation popup's fields and turns its purchase and close buttons into
 * signals, each preceded by a button sound. The mediator fills the fields and listens on both
 * signals.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Shop
{
    public class PurchaseCoinsConfirmationPopupView : View
    {
        public Image CoinPackImage;

        public Text CoinPackCost;

        public Text CoinPackCount;

        public Text CoinPackDescription;

        public Text CoinPackName;

        public GameObject NointernetPopup;

        internal Signal PurchaseClickedSignal;
        internal Signal CloseClickedSignal;
        internal CoinPackView CoinPackView;



        /// <summary>
        /// Both signals are created only here, so a button press before Initialize would find them
        /// null.
        /// </summary>
        internal void Initialize()
        {
            PurchaseClickedSignal = new Signal();
            CloseClickedSignal = new Signal();
        }

        public void OnPurchaseClick()
        {
            Instantiate(Resources.Load("AudioPrefabs/Select"));
            PurchaseClickedSignal.Dispatch();
        }

        public void OnCloseClick()
        {
            Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
            CloseClickedSignal.Dispatch();
        }
    }
}
