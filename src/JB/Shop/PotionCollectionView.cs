/*
 * Lays out one card per potion under RectTransform. The template PotionView is reused for the
 * first potion and cloned for each further one, and each card is recorded in CardViews by potion
 * name.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Shop
{
    public class PotionCollectionView : View
    {
        public RectTransform RectTransform;

        public PotionView PotionView;

        public GameObject PurchaseConfirmationPopup;

        internal IDictionary<string, PotionView> CardViews { get; set; }


        internal void Initialize()
        {
            CardViews = new Dictionary<string, PotionView>();
        }

        internal void SetCollection(IPotions potionCollection)
        {
            int counter = 0;
            foreach (KeyValuePair<string, ItemPack> pair in potionCollection)
            {
                var itemPack = pair.Value;
                var potionView = PotionView;
                // Example: three potions give the template plus two clones; an empty collection
                // leaves the template untouched.
                if (counter != 0)
                {
                    potionView = Instantiate(PotionView);
                }
                counter++;
                potionView.Initialize(itemPack);
                potionView.gameObject.SetActive(true);
                potionView.transform.SetParent(RectTransform, false);
                // A repeated potion name makes Add throw.
                CardViews.Add(itemPack.Name, potionView);
            }
        }
    }
}
