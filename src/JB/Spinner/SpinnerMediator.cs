/*
 * Connects SpinnerView to the player's coins and to the daily bonus signals. A
 * DailyBonusResponseSignal fills the wheel from the response's slice prices and shows it. The
 * view's spin-cost signal deducts coins and refreshes the HUD. The view's reward signal forwards a
 * won option on ConsumeDailyBonusSignal. After each change, the view's CurrentCoinsAmount is reset
 * from the player's Coin balance, keeping its affordability check and counter in step.
 */
using System.Collections.Generic;
using Welravia.Modules.DailyBonus;
using WelraVia.JB.Shop;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace WelraVia.JB.Spinner {
    public class SpinnerMediator : Mediator {
        [Inject]
        public SpinnerView spinnerView { get; set; }
        [Inject]
        public IPlayer Player { get; set; }
        [Inject]
        public DailyBonusResponseSignal dailyBonusResponseSignal { get; set; }
        [Inject]
        public ConsumeDailyBonusSignal consumeDailyBonusSignal { get; set; }
        [Inject]
        public UpdateHUDSignal updateHUDSignal { get; set; }
        [Inject]
        public GetDailyBonusSignal getDailyBonusSignal { get; set; }

        public override void OnRegister() {
            spinnerView.Init();
            spinnerView.rewadsSignal.AddListener(OnGettingRewards);
            spinnerView.spinCostConsumeSignal.AddListener(OnSpinCostConsume);
            dailyBonusResponseSignal.AddListener(OnDailyBonusResponse);
        }

        public override void OnRemove() {
            dailyBonusResponseSignal.RemoveListener(OnDailyBonusResponse);
            spinnerView.spinCostConsumeSignal.RemoveListener(OnSpinCostConsume);
            spinnerView.rewadsSignal.RemoveListener(OnGettingRewards);

        }

        /// <summary>
        /// A zero cost, as on the first spin or after a re-spin slice, skips both the deduction and
        /// the HUD update.
        /// </summary>
        private void OnSpinCostConsume(int turnCost)
        {
            if (turnCost > 0)
            {
                Player.ConsumeCoins(turnCost);
                updateHUDSignal.Dispatch();
                spinnerView.CurrentCoinsAmount = Player.Consumables["Coin"];

            }
            Debug.Log(turnCost + " Turn cost");

        }

        /// <summary>
        /// The view passes null when the landed angle matched no slice. Nothing is consumed in that
        /// case. The view's balance is read back after the win, so won coins pay for a re-spin.
        /// </summary>
        private void OnGettingRewards(SpinnerOption option)
        {
            if (option == null)
            {
                return;
            }
            Debug.Log("Got " + option.itemType + " value = " + option.itemValue);
            consumeDailyBonusSignal.Dispatch(option);
            spinnerView.CurrentCoinsAmount = Player.Consumables["Coin"];
        }

        /// <summary>
        /// SlicePrices is copied in order. The view maps the first noOfSpinnerSlices entries to
        /// angles, so the response needs at least that many. When no view is injected, setup is
        /// skipped.
        /// </summary>
        private void OnDailyBonusResponse(DailyRewardsState dailyRewardsState)
        {
            Debug.Log("Hurray i am in daily bonus mediator ===== ");
            List<SpinnerOption> listOfoptions = new List<SpinnerOption>();
            for (int i = 0; i < dailyRewardsState.SlicePrices.Length; i++)
            {
                Debug.Log(dailyRewardsState.SlicePrices[i].itemValue + " = Item value");
                listOfoptions.Add(dailyRewardsState.SlicePrices[i]);
            }
            if (spinnerView != null)
            {
                spinnerView.CurrentCoinsAmount = Player.Consumables["Coin"];
                Debug.Log("At the Start = " + spinnerView.CurrentCoinsAmount);
                spinnerView.InitializeSpinner(listOfoptions);
                spinnerView.gameObject.SetActive(true);
            }
        }
    }
}
