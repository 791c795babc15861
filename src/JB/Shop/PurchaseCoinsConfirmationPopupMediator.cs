/*
 * Runs the coin-pack purchase confirmation popup. SetCoin receives the chosen pack from the shop,
 * keeps its ItemPack and copies its price, description, name and image into the popup. Confirming
 * checks reachability, records a Checked purchase, logs a view hit and dispatches the store
 * purchase with the pack's SKU. A successful purchase is recorded as Completed and hides the
 * popup. Closing logs a cancelled-purchase event with the pack's cost and SKU. SetCoin must run
 * before confirm or close, because both read ItemPack.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using strange.extensions.mediation.impl;
using Welravia.Analytics;
using Welravia.InAppPurchases.Model;
using Welravia.Analytics.Models;
using Welravia.InAppPurchases.Signals;
using Welravia.Modules.DataSync;


namespace WelraVia.JB.Shop
{
    [Mediates(typeof(PurchaseCoinsConfirmationPopupView))]
    public class PurchaseCoinsConfirmationPopupMediator : Mediator
    {
        /// <summary>
        /// Null until SetCoin runs; PurchaseItem and Close dereference it.
        /// </summary>
        private ItemPack ItemPack;
        [Inject]
        public PurchaseCoinsConfirmationPopupView PurchaseCoinsConfirmationPopupView { get; set; }

        [Inject]
        public SetCoinPackForPurchaseSignal SetCoinPackForPurchaseSignal { get; set; }

        [Inject]
        public SendAnalyticsSignal SendAnalyticsSignal {get;set;}

        [Inject]
        public PurchaseInAppItemSignal PurchaseProductSignal {get;set;}

        [Inject]
        public PurchaseSuccessfulSignal PurchaseSuccessfulSignal {get;set;}

        [Inject]
        public SendIAPDataSignal SendIAPDataSignal {get;set;}

        public override void OnRemove()
        {
            PurchaseCoinsConfirmationPopupView.CloseClickedSignal.RemoveListener(Close);
            PurchaseCoinsConfirmationPopupView.PurchaseClickedSignal.RemoveListener(PurchaseItem);
            SetCoinPackForPurchaseSignal.RemoveListener(SetCoin);
            PurchaseSuccessfulSignal.RemoveListener(OnPurchaseSuccess);
        }

        public override void OnRegister()
        {
            PurchaseCoinsConfirmationPopupView.Initialize();
            PurchaseCoinsConfirmationPopupView.CloseClickedSignal.AddListener(Close);
            PurchaseCoinsConfirmationPopupView.PurchaseClickedSignal.AddListener(PurchaseItem);
            SetCoinPackForPurchaseSignal.AddListener(SetCoin);
            PurchaseSuccessfulSignal.AddListener(OnPurchaseSuccess);
        }

        private void OnPurchaseSuccess(Purchase obj)
        {
            // Uses the SKU from the completed purchase itself, not from the stored ItemPack.
            SendIAPDataSignal.Dispatch(new Welravia.Modules.DataSync.Model.IAPDetails(obj.Sku,"GooglePlay","Completed"));
            PurchaseCoinsConfirmationPopupView.gameObject.SetActive(false);
        }

        private void SetCoinCount()
        {
        }
        private void SetCoin(CoinPackView coinPack)
        {
            ItemPack = coinPack.ItemPack;
            PurchaseCoinsConfirmationPopupView.CoinPackView = coinPack;
            PurchaseCoinsConfirmationPopupView.CoinPackCost.text = coinPack.ItemPack.priceString;
            PurchaseCoinsConfirmationPopupView.CoinPackDescription.text = coinPack.ItemPack.Description;
            PurchaseCoinsConfirmationPopupView.CoinPackName.text = coinPack.ItemPack.Name;
            // Follows the same path rule as CoinPackView: spaces are removed from the pack name.
            PurchaseCoinsConfirmationPopupView.CoinPackImage.sprite = Resources.Load<Sprite>("CoinPackSprites/" + coinPack.ItemPack.Name.Replace(" ",string.Empty));
            SetCoinCount();
        }

        private void PurchaseItem()
        {
            // Offline, only the no-internet popup is shown; nothing is recorded or requested.
            if(Application.internetReachability == NetworkReachability.NotReachable)
            {
                PurchaseCoinsConfirmationPopupView.NointernetPopup.SetActive(true);
            }
            else
            {
                // The Checked record is sent before the store request is dispatched.
                SendIAPDataSignal.Dispatch(new Welravia.Modules.DataSync.Model.IAPDetails(ItemPack.SKU,"GooglePlay","Checked"));
                SendAnalyticsSignal.Dispatch(new AppViewHit("PurchaseCoinsConfirmationPopupInShop"));
                PurchaseProductSignal.Dispatch(new InAppItem(ItemPack.SKU, ItemPack.ShopItemType));
            }
            
        }

        private void Close()
        {   
            Instantiate(Resources.Load("AudioPrefabs/CloseClick"));
            // The pack's Cost is the event value and its SKU is custom dimension 1.
            SendAnalyticsSignal.Dispatch(new EventHit("Monetization","User tried to purchase but cancelled it","FailUserTempted",ItemPack.Cost,new Dimension(1,ItemPack.SKU)));
            // The mediator sits on the view's GameObject, so this hides the popup.
            gameObject.SetActive(false);
        }

    }
}
