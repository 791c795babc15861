/*
 * Holds the daily bonus popup's scene references and tuning values, and turns its button clicks
 * into signals for the mediator. Initialize creates the three signals and must run before any
 * click handler dispatches; the mediator calls it in OnRegister. SetUI copies the three strings of
 * a state's DailyPriceText into the text fields. The mediator's spin reads MinRandomSpins,
 * MaxRandomSpins (an exclusive upper bound), SpinTimeInSeconds, SpinWheel, AnimationCurve, and
 * coinsPrizeList, whose count is the slice count.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using Welravia.Modules.DailyBonus;
using UnityEngine.Events;

namespace WelraVia.JB.Game
{
    public class DailyBonusPopupView : View
    {
        public RectTransform[] spinnerWheels;
        public AnimationCurve[] animationCurves;
        public float spinRandomMaxTime;
        public float maxAngle;
        public int wheelSlices;
        public int anglePerItem;
        public bool isSpinning;
        public List<int> coinsPrizeList;

        /// <summary>
        /// Hidden from the inspector and separate from isSpinning above; the mediator reads and
        /// writes only this one.
        /// </summary>
        [HideInInspector] public bool IsSpinning;
        public int MinRandomSpins = 2;
        public int MaxRandomSpins = 4;
        public float SpinTimeInSeconds = 3f;

        public RectTransform SpinWheel;
        public AnimationCurve AnimationCurve;
        public Button CollectButton;
        public Button ClaimButton;
        public Text DailyClaimDayText;
        public Text DailyClaimMainText;
        public Text DailyClaimRewardText;

        internal Signal CollectClickedSignal { get; set; }
        internal Signal ClaimClickedSignal { get; set; }
        internal Signal CloseClickedSignal { get; set; }


        public void Initialize() {
            CollectClickedSignal = new Signal();
            ClaimClickedSignal = new Signal();
            CloseClickedSignal = new Signal();
        }

        void InitSpinnerValues()
        {
        }


        public void OnCollectClick() {
            CollectClickedSignal.Dispatch();
        }

        public void OnClaimClick() {
            ClaimClickedSignal.Dispatch();
        }

        public void OnCloseClick() {
            CloseClickedSignal.Dispatch();
        }

        public void SetUI(DailyRewardsState dailyRewardState)
        {
            DailyClaimDayText.text = dailyRewardState.DailyPriceText.DayText;
            DailyClaimMainText.text = dailyRewardState.DailyPriceText.MainText;
            DailyClaimRewardText.text = dailyRewardState.DailyPriceText.PriceText;
        }
    }
}
