/*
 * Lays out the coin-pack cards and keeps their displayed prices in step with the store's localized
 * price data. SetCollection fetches that data once, reuses the template CoinPackView for the first
 * pack and clones it for the rest. It writes each pack's price string and records each card in
 * CardViews by pack name. RefreshCosts later re-fetches the data and rewrites the price on every
 * recorded card. Initialize must run before either method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalbeTec.Plugin.Android;
using JalbeTec.Singleton;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace WelraVia.JB.Shop
{
    public class CoinPackCollectionView : View
    {
        public RectTransform RectTransform;
        public GameObject PurchaseCoinsConfirmationPopup;
        public GameObject OffersNotAvailablePopup;
        public GameObject NoInternetPopup;
        public CoinPackView CoinPackView;
        public OfferWallCoinPackView OfferWallItem;

        /// <summary>
        /// Localized store data keyed by SKU; it stays null until SetCollection runs.
        /// </summary>
        private Dictionary<string, ProductMetadata> localData;

        internal IDictionary<string, CoinPackView> CardViews { get; set; }

        internal Signal OffersNotAvailablePopupCloseClickedSignal { get; set; }

        internal void Initialize()
        {
            CardViews = new Dictionary<string, CoinPackView>();
            OffersNotAvailablePopupCloseClickedSignal = new Signal();
        }

        public void OnOffersNotAvailablePopupClose()
        {
            OffersNotAvailablePopupCloseClickedSignal.Dispatch();
        }
        /// <summary>
        /// Nothing to refresh before SetCollection has set localData; the missing prices and empty
        /// price data both show as "NA".
        /// </summary>
        public void RefreshCosts()
        {
            if (localData == null) return;
            localData.Clear();
            // The fresh data replaces the cleared dictionary, and every card is rewritten from it
            // below.
            localData = GenericSingleton<AndroidService>.agent.inApp.GetLocalizationData();
            if(localData.Count > 0)
            {
                foreach(CoinPackView coinPackView in CardViews.Values)
                {
                    // Example: with data only for SKU A, card A shows A's localized price and card
                    // B shows NA.
                    coinPackView.ItemPack.priceString = localData.ContainsKey(coinPackView.ItemPack.SKU) ? localData[coinPackView.ItemPack.SKU].localizedPriceString : "NA";
                    coinPackView.Cost.text = coinPackView.ItemPack.priceString;
                }
            }
            else
            {
                foreach(CoinPackView coinPackView in CardViews.Values)
                {
                    coinPackView.ItemPack.priceString = "NA";
                    coinPackView.Cost.text = coinPackView.ItemPack.priceString;
                }
            }
        } 

        internal void SetCollection(IItem CoinPackCollection)
        {
            // Counts placed cards only, so the skipped pack below never uses up the template.
            int counter = 0;
            localData = GenericSingleton<AndroidService>.agent.inApp.GetLocalizationData();
            foreach (KeyValuePair<string, ItemPack> pair in CoinPackCollection)
            {
                var itemPack = pair.Value;
                // This pack gets no card, no price and no CardViews entry.
                if(itemPack.Name.Equals("Handful of Coins"))
                {
                    continue;
                }
                var coinPackView = CoinPackView;
                // Example: for packs P, Handful of Coins, Q, P takes the template itself at
                // counter 0, the skipped pack leaves counter at 1, and Q gets a clone.
                if (counter != 0)
                {
                    coinPackView = Instantiate(CoinPackView);
                    
                }
                counter++;

                if(localData.ContainsKey(itemPack.SKU))
                {
                    itemPack.priceString = localData[itemPack.SKU].localizedPriceString;
                }
                else
                {
                    itemPack.priceString = "NA";
                }

                coinPackView.Initialize(itemPack);
                coinPackView.gameObject.SetActive(true);
                // Passing false keeps the card's local layout values rather than its world
                // position under the new parent.
                coinPackView.transform.SetParent(RectTransform, false);
                // Keyed by pack name; a second pack with the same name makes Add throw.
                CardViews.Add(itemPack.Name, coinPackView);
            }
        }
    }
}
