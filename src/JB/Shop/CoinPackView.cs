/*
 * Shows one coin pack and, after playing a select sound, raises a click signal carrying itself
 * when its purchase button is pressed.
 */
using System;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Shop
{
    public class CoinPackView : View
    {
        public Text Name;

        public Text Cost;

        public Text Description;

        public GameObject OfferTag;

        public Text TotalCoins;

        public Text ExtraCoins;

        public Image CoinPackImage;

        public Button Purchase;
        
        internal ItemPack ItemPack { get; set; }

        internal Signal<CoinPackView> ClickedSignal { get; set; }

        internal void Initialize(ItemPack itemPack)
        {
            // Creates a fresh signal on each Initialize; CoinPackCollectionMediator subscribes
            // only after this runs.
            ClickedSignal = new Signal<CoinPackView>();
            Set(itemPack);
        }

        

        public void OnPurchaseClick()
        {
            Instantiate(Resources.Load("AudioPrefabs/Select"));
            ClickedSignal.Dispatch(this);
        }

        private void Set(ItemPack itemPack)
        {
            ItemPack = itemPack;
            Name.text = itemPack.Name;
            TotalCoins.text = itemPack.Number.ToString();
            Description.text = itemPack.Description;
            // Spaces are stripped from the pack name to form the sprite path: "Big Bag" loads
            // CoinPackSprites/BigBag.
            CoinPackImage.sprite = Resources.Load<Sprite>("CoinPackSprites/" + itemPack.Name.Replace(" ", string.Empty));
            // Shows the price string already stored on the pack, so it must be filled before
            // Initialize, as CoinPackCollectionView.SetCollection does.
            Cost.text = itemPack.priceString;
        }
        
        internal void DeactivateThisCard()
        {
            gameObject.SetActive(false);
        }
    }
}
