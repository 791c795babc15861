/*
 * Holds the outro popup's UI references and turns its button callbacks into ClickSignal or
 * RevealRewardSignal dispatches for the mediator.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Game
{
    public class MissionOutroPopupView : PopupView
    {
        public Text Result;
        public Image AdRewardBonusImage;
        public Text AdRewardBonusNumber;
        public Text NoInternetText;
        public Button WatchVideoButton;
        public GameObject YouWin;
        public GameObject YouLose;
        public GameObject MowgliWin;
        public GameObject MowgliLose;
        public GameObject LoadingPanel;
        public Text TopText;
        public Image TopImage;
        public Text BottomText;
        public Image BottomImage;
        public Text Reward;
        public Button ContinueButton;
        public GameObject RevealReward;
        public GameObject CardReward;
        public Text cardNameText;
        public Image cardIcon;
        /// <summary>
        /// Carries which button was pressed; it is created in Initialize, so Initialize must run
        /// before any click.
        /// </summary>
        internal Signal<MissionOutroPopupClickType> ClickSignal { get; private set; }
        internal Signal RevealRewardSignal { get; set; }
        
        internal void Initialize()
        {
            base.Initialize();

            ClickSignal = new Signal<MissionOutroPopupClickType>();
            RevealRewardSignal = new Signal();
            // Continue starts disabled; the mediator enables it once the reward is revealed or the
            // match was lost.
            ContinueButton.interactable = false;
        }

        
        public void OnReplayClick()
        {
            ClickSignal.Dispatch(MissionOutroPopupClickType.Replay);
        }

        public void OnContinueClick()
        {
            ClickSignal.Dispatch(MissionOutroPopupClickType.Continue);
        }

        /// <summary>
        /// Only signals; the mediator hides the reveal cover and unlocks Continue.
        /// </summary>
        public void OnRevealRewardClick()
        {
            RevealRewardSignal.Dispatch();
        }

        public void OnWatchVideoAdClick()
        {
            ClickSignal.Dispatch(MissionOutroPopupClickType.AdBonus);
            // Hides the watch button after one press, so only one ad request can be made from this
            // popup.
            WatchVideoButton.gameObject.SetActive(false);
        }

    }
}
