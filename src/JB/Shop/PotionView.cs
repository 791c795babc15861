/*
 * Shows one potion's name, image and cost, and raises a click signal carrying itself when pressed.
 */
using TMPro;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Shop
{
    public class PotionView : View
    {
        public Text Name;

        public Text Cost;

        public Image PotionImage;

        internal ItemPack ItemPack { get; set; }

        internal Signal<PotionView> ClickedSignal { get; set; }

        internal void Initialize(ItemPack itemPack)
        {
            ClickedSignal = new Signal<PotionView>();
            Set(itemPack);
        }

        public void OnPurchaseClick()
        {
            ClickedSignal.Dispatch(this);
        }

        private void Set(ItemPack itemPack)
        {
            ItemPack = itemPack;
            Name.text = itemPack.Name;
            // Unlike the coin packs, the name is used unchanged, spaces included, in the sprite
            // path under JB/PotionPackSprites.
            PotionImage.sprite = Resources.Load<Sprite>("JB/PotionPackSprites/"+itemPack.Name);
            Cost.text = string.Format("{0}", itemPack.Cost);
        }

        /// <summary>
        /// Only hides the card; the object and its CardViews entry remain.
        /// </summary>
        internal void DeactivateThisCard()
        {
            gameObject.SetActive(false);
        }
    }
}
