using WelraVia.JB.MainMenu;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.HUD
{
    public class HUDView : View
    {
        [Inject]
        public IPlayer Player { get; set; }
        public Slider PlayerXPSlider;
        public Text Level, Coin, PlayerXP, LevelXP, Gem;
        internal Signal<HUDButtonType> ClickedSignal { get; set; }

        public void Initialize()
        {
            ClickedSignal = new Signal<HUDButtonType>();
            PlayerXPSlider.minValue = 0;
            UpdateHUD();
        }

        /// <summary>
        /// Throws if Consumables has no "Coin" or "Gem" entry.
        /// </summary>
        public void UpdateHUD()
        {
            // Experience needed for a level: 50 × 2^(level−1), so levels 1 to 4 need 50, 100, 200
            // and 400, and any higher level is capped at 1000. Set on every update, so a gain or a
            // new level shows at once.
            PlayerXPSlider.maxValue = Player.Level > 4 ? 1000 : (int)Math.Pow(2, Player.Level - 1) * 50;
            PlayerXP.text = Player.XP.ToString();
            LevelXP.text = PlayerXPSlider.maxValue.ToString();
            Coin.text = string.Format("{0}", Player.Consumables["Coin"]);
            Gem.text = string.Format("{0}", Player.Consumables["Gem"]);
            PlayerXPSlider.value = Player.XP;
            Level.text = string.Format("{0}", Player.Level);

        }


        public void OnAddCoinClick()
        {
            ClickedSignal.Dispatch(HUDButtonType.AddCoin);
        }

        public void OnAddGemClick()
        {
            ClickedSignal.Dispatch(HUDButtonType.AddGem);
        }

    }
}
