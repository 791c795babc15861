/*
 * Unity view holding the HUD coin label; Initialize fills it once from the injected player's
 * "Coin" consumable.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;


namespace WelraVia.JB.HUD
{
    public class ShopHUDView : View
    {
        public Text Coin;
        [Inject] public IPlayer Player {get;set;}

        public void Initialize()
        {
            UpdateHUD();
        }

        private void UpdateHUD()
        {
			Coin.text = string.Format("{0}",Player.Consumables["Coin"].ToString());
        }
    }
}
