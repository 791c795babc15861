/*
 * Drives the daily bonus popup. It routes the view's collect, claim and close clicks to handlers
 * and keeps its own DailyRewardsState of what has been taken. It runs the prize wheel as a
 * coroutine through IRoutineRunner. A collect click animates the wheel toward a prize chosen
 * before the animation starts. When the spin ends, it marks the wheel reward collected and
 * dispatches the won coins on ConsumeDailyBonusSignal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace WelraVia.JB.Game {
    public class DailyBonusPopupMediator : Mediator {
        [Inject]
        public DailyBonusPopupView DailyBonusPopupView { get; set; }
        [Inject]
        public Welravia.Modules.DailyBonus.DailyBonusResponseSignal dailyBonusResponseSignal { get; set; }
        [Inject]
        public Welravia.Modules.DailyBonus.ConsumeDailyBonusSignal consumeDailyBonusSignal { get; set; }
        [Inject]
        public IPlayer Player { get; set; }
        [Inject]
        public IRoutineRunner RoutineRunner { get; set; }

        private DailyRewardsState dailyRewardState;
        private int numberOfSlices;



        /// <summary>
        /// The view's Initialize creates the three click signals, so it must run before AddListener
        /// is called on them. The local state starts with both rewards uncollected.
        /// </summary>
        public override void OnRegister() {
            DailyBonusPopupView.Initialize();

            DailyBonusPopupView.CollectClickedSignal.AddListener(OnCollectClicked);
            DailyBonusPopupView.ClaimClickedSignal.AddListener(OnClaimClicked);
            DailyBonusPopupView.CloseClickedSignal.AddListener(OnCloseClicked);

            dailyBonusResponseSignal.AddListener(OnDailyBonusResponse);
            dailyRewardState = new DailyRewardsState(false, false);
        }

        void OnDailyBonusResponse(DailyRewardsState dailyRewardsState)
        {
            Debug.Log("Hurray i am in daily bonus mediator");
        }



        /// <summary>
        /// The parameter shadows the field: unqualified uses read the passed-in state, while
        /// this.dailyRewardState is the copy that SetUI renders. A collected part only disables its
        /// button. An uncollected part copies its text or slice prices into the copy.
        /// </summary>
        void ShowDailyBonuses(DailyRewardsState dailyRewardState)
        {
            DailyBonusPopupView.gameObject.SetActive(true);
            if (dailyRewardState.DailyClaimIsCollected)
            {
                DailyBonusPopupView.ClaimButton.interactable = false;
            }
            else
            {
                this.dailyRewardState.DailyPriceText = dailyRewardState.DailyPriceText;
            }

            if (dailyRewardState.DailyWheelRewardIsCollected)
            {
                DailyBonusPopupView.CollectButton.interactable = false;
            }
            else
            {
                this.dailyRewardState.SlicePrices = dailyRewardState.SlicePrices;
                numberOfSlices = this.dailyRewardState.SlicePrices.Length;
            }

            

            DailyBonusPopupView.SetUI(this.dailyRewardState);
        }

        public override void OnRemove() {
            DailyBonusPopupView.CollectClickedSignal.RemoveListener(OnCollectClicked);
            DailyBonusPopupView.ClaimClickedSignal.RemoveListener(OnClaimClicked);
            DailyBonusPopupView.CloseClickedSignal.RemoveListener(OnCloseClicked);
        }

        private void OnCloseClicked() {
            DailyBonusPopupView.gameObject.SetActive(false);
        }

        /// <summary>
        /// Claiming only disables the button and sets the local flag; no signal is dispatched.
        /// </summary>
        private void OnClaimClicked() {
            Debug.Log("Claim Reward");
            DailyBonusPopupView.ClaimButton.interactable = false;
            dailyRewardState.DailyClaimIsCollected = true;
        }

        /// <summary>
        /// IsSpinning stops a second click from starting a spin that overlaps the first, and the
        /// collected flag stops a spin once the wheel reward is taken.
        /// </summary>
        private void OnCollectClicked() {
            if (!DailyBonusPopupView.IsSpinning && !dailyRewardState.DailyWheelRewardIsCollected) {
                RoutineRunner.StartRoutine(Spin());
            }
        }

        /// <summary>
        /// Example with 8 slices and degrees = 100: 360 / 8 = 45, 100 / 45 = 2.2 floors to 2,
        /// so index = 8 - 1 - 2 = 5. rotateBy with 2 rounds is 720 + 100 = 820.
        /// </summary>
        IEnumerator Spin()
        {
            DailyBonusPopupView.IsSpinning = true;
            float timer = 0;
            // Random.Range with ints excludes the upper bound, so the defaults 2 and 4 give 2 or 3
            // full rounds, and degrees lies between 0 and 358.
            int rounds = UnityEngine.Random.Range(DailyBonusPopupView.MinRandomSpins, DailyBonusPopupView.MaxRandomSpins);
            int degrees = UnityEngine.Random.Range(0, 359);
            int slicesCount = DailyBonusPopupView.coinsPrizeList.Count;
            // The paid slice is derived from degrees, the same number that sets the wheel's final
            // offset. coinsPrizeList sets the slice count, and both it and SlicePrices are indexed
            // with the result.
            float index = slicesCount - 1 - Mathf.Floor(degrees / (360f / slicesCount));
            Debug.Log("Price (" + index + ") will be: " + dailyRewardState.SlicePrices[(int)index]);

            float rotateBy = (360 * rounds) + degrees;
            Debug.Log("Ang = " + rotateBy);
            Vector3 startAngle = DailyBonusPopupView.SpinWheel.transform.eulerAngles;
            float spinTime = DailyBonusPopupView.SpinTimeInSeconds;
            float endAngle = 0;

            while (timer < spinTime)
            {
                // The curve maps the elapsed fraction to a fraction of rotateBy. Each frame sets
                // the absolute angle, negated so the wheel turns clockwise, measured from zero
                // rather than from startAngle.
                endAngle = DailyBonusPopupView.AnimationCurve.Evaluate(timer / spinTime) * rotateBy;
                DailyBonusPopupView.SpinWheel.transform.eulerAngles = new Vector3(0, 0, -endAngle);

                timer += Time.deltaTime;
                yield return null;
            }

            // Cleared only after the animation ends; the collected flag then refuses a new spin.
            DailyBonusPopupView.IsSpinning = false;
            dailyRewardState.DailyWheelRewardIsCollected = true;
            DailyBonusPopupView.CollectButton.interactable = false;
            // The payout is the coinsPrizeList entry at the chosen index, sent as a Coin option
            // with its value as a string.
            DailyBonusData dailyBonusData = new DailyBonusData();
            dailyBonusData.dailyCoins = (DailyBonusPopupView.coinsPrizeList[(int)index]);
            consumeDailyBonusSignal.Dispatch(new SpinnerOption { itemType = WelraVia.JB.Shop.ItemType.Coin, itemValue = dailyBonusData.dailyCoins.ToString() });
        }


        #region spinner

        /// <summary>
        /// A second spin routine that draws the prize index at random and eases through one of the
        /// view's animationCurves. With 8 prizes, itemNumber 3 and randomtime 2: anglePerItem is
        /// 360 / 8 = 45, maxAngle is 720 + (3 + 45) = 768, and maxTime is 10 seconds.
        /// </summary>
        IEnumerator SpinTheWheel()
        {
            // The int overload excludes 4, so randomtime is 1, 2 or 3.
            float randomtime = UnityEngine.Random.Range(1, 4);
            int itemNumber = UnityEngine.Random.Range(0, DailyBonusPopupView.coinsPrizeList.Count);
            float anglePerItem = 360 / DailyBonusPopupView.coinsPrizeList.Count;
            float maxAngle = 360 * randomtime + (itemNumber + anglePerItem);
            float maxTime = 5 * randomtime;

            float startAngle = DailyBonusPopupView.SpinWheel.transform.eulerAngles.z;
            float timer = 0;


            // The start angle is subtracted here and added back each frame, so the end angle is
            // fixed whatever the start. Starting at 30, maxAngle becomes 738 and the wheel still
            // ends at 768.
            maxAngle -= startAngle;
            int animationCurveNumber = UnityEngine.Random.Range(0, DailyBonusPopupView.animationCurves.Length);
            Debug.Log("Animation Curve No. : " + animationCurveNumber);






            while (timer < maxTime)
            {
                float angle = maxAngle * DailyBonusPopupView.animationCurves[animationCurveNumber].Evaluate(timer / maxTime);
                DailyBonusPopupView.SpinWheel.transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
                timer += Time.deltaTime;
                yield return null;
            }
            // Snaps to the exact end angle, since the loop's last frame uses a timer just below
            // maxTime.
            DailyBonusPopupView.SpinWheel.transform.eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);

            Debug.Log("Prize: " + DailyBonusPopupView.coinsPrizeList[itemNumber]);
        }
        #endregion
    }
}
