/*
 * Leaderboard panel view: it holds the row views and the tournament dropdown, and turns UI
 * callbacks into signals that LeaderboardMediator listens to.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace WelraVia.JB.Leaderboard
{
    public class LeaderboardView : View
    {
        public LeaderboardItemView[] LeaderboardItemViewArray;
		public Dropdown TournamentDropDown;
		internal Signal<LeaderboardButtons> ClickSignal{get;set;}
        internal Signal<int> DropDownValueChangedSignal{get;set;}
        /// <summary>
        /// Creates new signal instances, so calling it again would replace them and drop any
        /// listeners already added.
        /// </summary>
        public void Initialize()
        {
            ClickSignal = new Signal<LeaderboardButtons>();
            DropDownValueChangedSignal = new Signal<int>();
        }
        /// <summary>
        /// Public entry point for a UI event; calling it, or OnDropDownValueChange, before
        /// Initialize hits a null signal.
        /// </summary>
        public void OnBackClick()
        {
            ClickSignal.Dispatch(LeaderboardButtons.Back);
        }
        public void OnLeaderboard1Click()
        {
        }

        public void OnLeaderboard2Click()
        {

        }
        public void OnLeaderboard3Click()
        {

        }

        public void OnDropDownValueChange(int changedValue)
        {
            DropDownValueChangedSignal.Dispatch(changedValue);
        }

    }
}
