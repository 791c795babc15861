/*
 * Builds the potion cards from the incoming potion collection and sends a clicked potion to the
 * purchase confirmation popup. Each card's click plays a sound, passes the potion view on through
 * SetPotionForPurchaseSignal and opens the confirmation popup; there is no network check here.
 * OnRemove drops the collection listener and each card's click listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;

namespace WelraVia.JB.Shop
{
    public class PotionCollectionMediator : Mediator
    {
        [Inject]
        public PotionCollectionView PotionCollectionView { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public SetPotionCollectionSignal SetPotionCollectionSignal { get; set; }

        [Inject]
        public SetPotionForPurchaseSignal SetPotionForPurchaseSignal { get; set; }

        

        public override void OnRegister()
        {
            // Creates CardViews, which SetCollection fills and OnRemove walks.
            PotionCollectionView.Initialize();
            SetPotionCollectionSignal.AddListener(SetCollection);
        }

        private void SetCollection(IPotions item)
        {   
            PotionCollectionView.SetCollection(item);
            // Subscribing must follow SetCollection, since each PotionView creates its
            // ClickedSignal in Initialize.
            foreach(KeyValuePair<string, PotionView> cardView in PotionCollectionView.CardViews)
            {
                cardView.Value.ClickedSignal.AddListener(OnPurchaseClick);
            }
        }

        private void OnPurchaseClick(PotionView potionView)
        {
            Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
            SetPotionForPurchaseSignal.Dispatch(potionView);
            PotionCollectionView.PurchaseConfirmationPopup.SetActive(true);
        }

        public override void OnRemove()
        {
            SetPotionCollectionSignal.RemoveListener(SetCollection);
            foreach(KeyValuePair<string, PotionView> cardView in PotionCollectionView.CardViews)
            {
                cardView.Value.ClickedSignal.RemoveListener(OnPurchaseClick);
            }
        }

        private void NotEnoughCoinsPopup()
        {
            Debug.Log("Not enough coins");
        }
    }

}
