using strange.extensions.mediation.impl;
using Welravia.Modules.DataSync;
using WelraVia.JB.Shop;
using UnityEngine;

namespace WelraVia.JB.Shop
{
  
    /// <summary>
    ///     Purchase confirmation popup Mediator class.
    ///</summary>
    [Mediates(typeof(PurchaseConfirmationPopupView))]
    public class PurchaseConfirmationPopupMediator : Mediator
    {
        /// <summary>
        /// Injecting purchase confirmation popup view for this class to consume.
        /// </summary>
        [Inject]
        public PurchaseConfirmationPopupView PurchaseConfirmationPopupView { get; set; }

        /// <summary>
        /// Injecting SetPotionForPurchaseSignal to update potion details in the purchase confirmation.
        /// </summary>
        [Inject]
        public SetPotionForPurchaseSignal SetPotionForPurchaseSignal { get; set; }

        /// <summary>
        /// data to update player coins and use potions.
        /// </summary>
        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public SendShopPurchaseDetailsSignal SendShopPurchaseDetailsSignal { get; set; }

        /// <summary>
        /// removal provisions
        /// </summary>
        public override void OnRemove()
        {
            // Undoes each listener added in OnRegister so a removed popup stops reacting to the
            // shared signal.
            PurchaseConfirmationPopupView.CloseClickedSignal.RemoveListener(Close);
            PurchaseConfirmationPopupView.PurchaseClickedSignal.RemoveListener(PurchaseItem);
            SetPotionForPurchaseSignal.RemoveListener(SetPotion);
        }

        /// <summary>
        /// registers listners and initialisations.
        /// </summary>
        public override void OnRegister()
        {
            PurchaseConfirmationPopupView.Initialize();
            PurchaseConfirmationPopupView.CloseClickedSignal.AddListener(Close);
            PurchaseConfirmationPopupView.PurchaseClickedSignal.AddListener(PurchaseItem);
            SetPotionForPurchaseSignal.AddListener(SetPotion);
        }

        /// <summary>
        /// set potions details in the purchase confirmation.
        /// </summary>
        /// <param name="potion"></param>
        private void SetPotion(PotionView potion)
        {
            // Kept on the view so a purchase uses the same pack whose details are shown.
            PurchaseConfirmationPopupView.PotionView = potion;
            PurchaseConfirmationPopupView.PotionCost.text = potion.ItemPack.Cost.ToString();
            PurchaseConfirmationPopupView.Description.text = potion.ItemPack.Description;
            PurchaseConfirmationPopupView.Name.text = potion.ItemPack.Name;
            // The sprite must carry the pack's exact name under a Resources/JB/PotionPackSprites
            // folder; Resources.Load returns null when none matches.
            PurchaseConfirmationPopupView.PotionImage.sprite = Resources.Load<Sprite>("JB/PotionPackSprites/" + potion.ItemPack.Name);
        }

        /// <summary>
        /// purchases the specifie dpotion .
        /// </summary>
        private void PurchaseItem()
        {
            // Relies on SetPotion having stored PotionView first. A balance equal to the cost is
            // enough to buy.
            if (Player.Consumables["Coin"] >= PurchaseConfirmationPopupView.PotionView.ItemPack.Cost)
            {
                Player.ConsumeCoins(PurchaseConfirmationPopupView.PotionView.ItemPack.Cost);
                // The consumable key is the pack type's string name, and the count grows by the
                // pack's Number.
                Player.Consumables[PurchaseConfirmationPopupView.PotionView.ItemPack.Type.ToString()] += PurchaseConfirmationPopupView.PotionView.ItemPack.Number;
                PurchaseConfirmationPopupView.gameObject.SetActive(false);
            }
            else
            {
                NotEnoughCoinsPopup();
            }
        }

        /// <summary>
        /// activates the not enough popup .
        /// </summary>
        private void NotEnoughCoinsPopup()
        {
            // Hides this popup first, since the mediator sits on the view's own GameObject, then
            // shows the not-enough-coins popup.
            gameObject.SetActive(false);
            PurchaseConfirmationPopupView.NotEnoughCoinsPopup.SetActive(true);
        }

        /// <summary>
        /// closees the purchase conformation popup.
        /// </summary>
        private void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
