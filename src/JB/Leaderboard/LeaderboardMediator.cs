/*
 * Mediator for the leaderboard panel. On registration it has the view create its signals, then
 * listens for button clicks and dropdown changes. The Back button hides the panel's GameObject,
 * and OnRemove drops both listeners.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using WelraVia.JB.Shop;
using WelraVia.JB.Achievements;
using WelraVia.Gamesparks;

namespace WelraVia.JB.Leaderboard
{
    public class LeaderboardMediator : Mediator
    {
        [Inject]
        public LeaderboardView LeaderboardView { get; set; }
        public LoginResponseDataObject LoginResponseDataObject;

        public override void OnRegister()
        {
            // This must come before AddListener, because the view creates both signals inside
            // Initialize and they are null before that.
            LeaderboardView.Initialize();
            LeaderboardView.ClickSignal.AddListener(OnClick);
            LeaderboardView.DropDownValueChangedSignal.AddListener(OnDropDownValueChange);
        }

        public override void OnRemove()
        {
            LeaderboardView.ClickSignal.RemoveListener(OnClick);
            LeaderboardView.DropDownValueChangedSignal.RemoveListener(OnDropDownValueChange);
        }

        /// <summary>
        /// Only Back is handled; any other button value passes through the switch with no effect.
        /// </summary>
        private void OnClick(LeaderboardButtons type)
        {
            switch (type)
            {
                case LeaderboardButtons.Back:
                    {
                        Back();
                        break;
                    }
               
            }
        }

        private void OnLeaderboardDataResponse(List<LeaderboardData> leaderboardDataList)
        {
            int i = 0;
            foreach (LeaderboardData data in leaderboardDataList)
            {
                LeaderboardView.LeaderboardItemViewArray[i].Initialize(leaderboardDataList[i].PlayerName,leaderboardDataList[i].Rank,leaderboardDataList[i].GamesWon,leaderboardDataList[i].GamesLost);
                i++;
            }
        }

        private void OnDropDownValueChange(int changedValue)
        {
        }
        /// <summary>
        /// This only deactivates the GameObject; nothing here destroys it or removes the listeners.
        /// </summary>
        void Back()
        {            
            LeaderboardView.gameObject.SetActive(false);
        }
    }
}
