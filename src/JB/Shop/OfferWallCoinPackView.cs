/*
 * Shows the free offer-wall item and raises a parameterless signal when its button is pressed.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Shop
{
    public class OfferWallCoinPackView : View
    {
        public Button FreeButton;
        
        internal Signal OfferWallClickedSignal { get; set; }

        internal void Initialize()
        {
            // Starts interactable; CoinPackCollectionMediator.OnRegister then sets the final state
            // from the reward service.
            FreeButton.interactable = true;
            OfferWallClickedSignal = new Signal();
        }

        

        public void OnOfferWallCliclk()
        {
            OfferWallClickedSignal.Dispatch();
        }

        internal void DeactivateThisCard()
        {
            gameObject.SetActive(false);
        }
    }
}
