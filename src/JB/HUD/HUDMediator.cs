/*
 * Connects the HUD view to the game. UpdateHUDSignal refreshes the view's values, and its add
 * buttons open the shop popup after selecting a shop tab.
 */
using WelraVia.JB.MainMenu;
using WelraVia.JB.Shop;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.HUD
{
    [Mediates(typeof(HUDView))]
    public class HUDMediator : Mediator
    {
        [Inject]
        public HUDView HUDView { get; set; }
        [Inject]
        public ShopConfiguration ShopConfiguration { get; set; }
        [Inject]
        public UpdateHUDSignal UpdateHUDSignal { get; set; }
        [Inject]
        public ShowShopPopupSignal ShowShopPopupSignal { get; set; }
        public override void OnRegister()
        {
            // Initialize creates the view's ClickedSignal, so it must run before the listener is
            // added.
            HUDView.Initialize();
            HUDView.ClickedSignal.AddListener(OnClick);
            UpdateHUDSignal.AddListener(UpdateHUD);
        }
        private void UpdateHUD()
        {
            HUDView.UpdateHUD();
        }
        private void OnClick(HUDButtonType clickType)
        {
            switch (clickType)
            {
                // The coin and gem buttons both select the Coins shop before opening the shop
                // popup.
                case HUDButtonType.AddCoin:
                    ShopConfiguration.ShopTypeButton = ShopType.Coins;
                    ShowShopPopupSignal.Dispatch();
                    break;
                case HUDButtonType.AddGem:
                    ShopConfiguration.ShopTypeButton = ShopType.Coins;
                    ShowShopPopupSignal.Dispatch();
                    break;
            }
        }

        public override void OnRemove()
        {
            HUDView.ClickedSignal.RemoveListener(OnClick);
            UpdateHUDSignal.RemoveListener(UpdateHUD);
        }
    }
}
