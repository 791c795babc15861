/*
 * Drives the coin-pack shop: it builds the pack cards, routes purchase clicks to the confirmation
 * popup and handles the free offer-wall item. OnRegister creates the view's dictionary and
 * signals, then enables the offer-wall button only when the reward service reports its offer wall
 * initialized. SetCoinCollection builds cards from the incoming item collection and subscribes to
 * each card's click. A click checks network reachability, then hands the pack on through
 * SetCoinPackForPurchaseSignal and opens the confirmation popup. Offer-wall clicks are logged to
 * analytics and either start the offer wall or show the not-available popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using Welravia.RewardedMoments.Signals;
using Welravia.RewardedMoments.Service;
using Welravia.Analytics;
using Welravia.Analytics.Models;
using UnityEngine.Purchasing;
using Welravia.Modules.DataSync;

namespace WelraVia.JB.Shop
{
    public class CoinPackCollectionMediator : Mediator
    {
        [Inject]
        public CoinPackCollectionView CoinPackCollectionView { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public SetCoinCollectionSignal SetCoinCollectionSignal { get; set; }

        [Inject]
        public SetCoinPackForPurchaseSignal SetCoinPackForPurchaseSignal { get; set; }

        [Inject]
        public EarnThroughOfferWallSignal EarnThroughOfferWallSignal {get;set;}

        [Inject]
        public RewardService RewardService {get;set;}

        [Inject]
        public SendAnalyticsSignal SendAnalyticsSignal {get;set;}

        [Inject]
        public SendOfferwallDetailsSignal SendOfferwallDetailsSignal{get;set;}

        public override void OnRegister()
        {
            // Must come first: it creates CardViews and the popup-close signal, which the
            // subscription below and SetCoinCollection use.
            CoinPackCollectionView.Initialize();
            CoinPackCollectionView.OfferWallItem.Initialize();
            SetCoinCollectionSignal.AddListener(SetCoinCollection);
            CoinPackCollectionView.OfferWallItem.OfferWallClickedSignal.AddListener(OnOfferwallClicked);
            CoinPackCollectionView.OffersNotAvailablePopupCloseClickedSignal.AddListener(CloseOnOffersNotAvailablePopup);
            // OfferWallItem.Initialize has just made the button interactable, so this check
            // decides its final state.
            if(RewardService.IsOfferwallServiceInitialized())
            {
                CoinPackCollectionView.OfferWallItem.FreeButton.interactable = true;
            }
            else
            {
                CoinPackCollectionView.OfferWallItem.FreeButton.interactable = false;
            }
        }
        private void CloseOnOffersNotAvailablePopup()
        {
            CoinPackCollectionView.OffersNotAvailablePopup.SetActive(false);
        }

        private void OnOfferwallClicked()
        {
            // The click is logged before availability is checked, so every press is counted
            // whether or not the offer wall opens.
            SendAnalyticsSignal.Dispatch(new EventHit("AdActivity","Offer wall Video ad clicked","AdUser",1,null));
            if(RewardService.IsOfferWallAvailable())
            {
                EarnThroughOfferWallSignal.Dispatch();
            }
            else
            {
                // Unavailability is reported in three ways: the popup, an analytics event and a
                // Failed offer-wall record.
                CoinPackCollectionView.OffersNotAvailablePopup.SetActive(true);
                SendAnalyticsSignal.Dispatch(new EventHit("AdActivity","Offer wall not available","AdUser",1,null));
                SendOfferwallDetailsSignal.Dispatch(new OfferwallDetails("Failed",string.Empty,0));
            }
            
        }

        private void SetCoinCollection(IItem item)
        {   
            CoinPackCollectionView.SetCollection(item);
            // Subscribing must follow SetCollection, because each CoinPackView creates its
            // ClickedSignal in Initialize.
            foreach(KeyValuePair<string, CoinPackView> cardView in CoinPackCollectionView.CardViews)
            {
                cardView.Value.ClickedSignal.AddListener(OnPurchaseClick);
            }
        }

        private void OnPurchaseClick(CoinPackView coinPackView)
        {
            // Without network access, only the no-internet popup opens; the pack is not handed to
            // the confirmation popup.
            if(Application.internetReachability == NetworkReachability.NotReachable)
            {
                CoinPackCollectionView.NoInternetPopup.SetActive(true);
            }
            else
            {
                // PurchaseCoinsConfirmationPopupMediator.SetCoin listens on this signal type and
                // fills the popup with this pack's price, description, name and image.
                SetCoinPackForPurchaseSignal.Dispatch(coinPackView);
                CoinPackCollectionView.PurchaseCoinsConfirmationPopup.SetActive(true);
                Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
                Debug.Log("purchase clicked");
            }
            
        }

        public override void OnRemove()
        {
            SetCoinCollectionSignal.RemoveListener(SetCoinCollection);
            foreach(KeyValuePair<string, CoinPackView> cardView in CoinPackCollectionView.CardViews)
            {
                cardView.Value.ClickedSignal.RemoveListener(OnPurchaseClick);
            }
        }
    }

}
