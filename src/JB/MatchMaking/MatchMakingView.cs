/*
 * Holds the challenge screen's widgets and turns each button handler into a signal for
 * MatchMakingMediator. The signals are null until Initialize creates them, so the mediator calls
 * it before adding its listeners.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace WelraVia.JB.MatchMaking
{
    public class MatchMakingView : View
    {
        public Button ChallengeButton;
        public GameObject AdPanel;
        public Text PlayerHonorPoints;
        public Text PlayerCoins;
        public Text PlayerGems;
        public GameObject NotificationText;
        internal Signal<string> ChallengePlayerClickedSignal { get; set; }

        internal Signal BackClickedSignal { get; set; }

        internal Signal AdClickedSignal { get; set; }

        internal Signal AdCancelClickedSignal { get; set; }

        public void Initialize()
        {
            ChallengePlayerClickedSignal = new Signal<string>();
            BackClickedSignal = new Signal();
            AdClickedSignal = new Signal();
            AdCancelClickedSignal = new Signal();
        }

        /// <summary>
        /// The string sent becomes the currency the mediator stores for the match and checks the
        /// player's balance against.
        /// </summary>
        public void OnChallengeWithCoinClick()
        {
            ChallengePlayerClickedSignal.Dispatch("Coin");
        }

        public void OnChallengeWithGemClick()
        {
            ChallengePlayerClickedSignal.Dispatch("Gem");
        }

        public void OnBackClick()
        {
            BackClickedSignal.Dispatch();
        }

        public void OnAdClick()
        {
            AdClickedSignal.Dispatch();
        }

        public void OnAdCancelClick()
        {
            AdCancelClickedSignal.Dispatch();
        }
    }
}
