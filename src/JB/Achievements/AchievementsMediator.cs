/*
 * Drives the achievements screen. On registration it prepares the view, reports the visit and
 * builds the item views, giving each one a claim listener. A claim pays out coins, records the
 * completion and deletes the achievement from the data, then destroys and rebuilds every item view
 * so the list shows the change. Listeners are added in OnRegister and SetItemCollection and
 * removed in MakeBlank and OnRemove, so each item view holds one OnClaimClick subscription at a
 * time.
 */
using Welravia.Analytics;
using Welravia.Analytics.Models;
using WelraVia.JB.Collection;
using WelraVia.JB.HintPopups;
using WelraVia.JB.MainMenu;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace WelraVia.JB.Achievements
{
    [Mediates(typeof(AchievementsView))]
    public class AchievementsMediator : Mediator
    {

        #region Injections

        [Inject]
        public AchievementsView AchievementsView { get; set; }

        [Inject]
        public IAchievementsData AchievementsData { get; set; }

        [Inject]
        public IActiveCharacterCollection ActiveCharacterCollection { get; set; }

        [Inject]
        public AchievementsVisitedSignal AchievementsVisitedSignal { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public AddToPlayerConsumablesSignal AddToPlayerConsumablesSignal { get; set; }

        [Inject]
        public UpdateHUDSignal UpdateHUDSignal { get; set; }

        [Inject]
        public SendAnalyticsSignal SendAnalyticsSignal { get; set; }

        [Inject]
        public ShowAchievementsPopupSignal ShowAchievementsPopupSignal { get; set; }

        #endregion

        /// <summary>
        /// AchievementsView.Initialize must run first, because it creates ItemsView and
        /// BackClickedSignal, which the next lines use.
        /// </summary>
        public override void OnRegister()
        {
            AchievementsView.Initialize();
            AchievementsView.BackClickedSignal.AddListener(OnBackClick);
            AchievementsVisitedSignal.Dispatch();
            SetItemCollection();
        }

        public override void OnRemove()
        {
            // Unsubscribes from the item views listed now; after a claim these are the rebuilt
            // ones, since MakeBlank already emptied the old set.
            foreach (var key in AchievementsView.ItemsView)
            {
                key.Value.ClickedSignal.RemoveListener(OnClaimClick);
            }
            AchievementsView.BackClickedSignal.RemoveListener(OnBackClick);
        }

        /// <summary>
        /// On Android the back button arrives as KeyCode.Escape, and Escape in the Windows editor
        /// behaves the same. The screen leaves straight for the MainMenu scene without hiding the
        /// view first.
        /// </summary>
        public void Update()
        {
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Application.LoadLevelAsync("MainMenu");
                }
            }
        }

        /// <summary>
        /// Must run on an empty ItemsView: the old items have to be destroyed and cleared by
        /// MakeBlank before this rebuild.
        /// </summary>
        private void SetItemCollection()
        {
            AchievementsView.SetAchievements(this.AchievementsData, this.Player, ActiveCharacterCollection);
            foreach (var key in AchievementsView.ItemsView)
            {
                key.Value.ClickedSignal.AddListener(OnClaimClick);
            }
        }

        /// <summary>
        /// The order matters here. The completed count and the data change before the rebuild, so
        /// the new header reads the new figures. For example, 7 left and 3 claimed shows 3/10;
        /// after the claim, Count is 6 and completed is 4, so it shows 4/10.
        /// </summary>
        private void OnClaimClick(AchievementsItemView itemView)
        {
            AddToPlayerConsumablesSignal.Dispatch("Coin", itemView.Achievement.RewardCoins);
            Instantiate(Resources.Load("AudioPrefabs/AchievementClaim"));
            Player.NumberOfAchievementsCompleted++;
            // With this entry gone, another remaining achievement of the same type, if any, can be
            // shown in its place when the list is rebuilt.
            AchievementsData.Remove(itemView.NameValueAchievement.Key);
            MakeBlank();
            SetItemCollection();
            UpdateHUDSignal.Dispatch();
            SendAnalyticsSignal.Dispatch(new EventHit("AchievementRewardClaim", "Finished " + itemView.NameValueAchievement.Key, "AchievementUser", itemView.Achievement.RewardCoins));
        }

        /// <summary>
        /// Each listener is removed before its GameObject is destroyed. The dictionary is cleared
        /// so that the next SetAchievements starts from an empty map.
        /// </summary>
        internal void MakeBlank()
        {
            foreach (var item in AchievementsView.ItemsView.Values)
            {
                item.ClickedSignal.RemoveListener(OnClaimClick);
                GameObject.Destroy(item.gameObject);
            }
            AchievementsView.ItemsView.Clear();
        }

        /// <summary>
        /// Only hides the view; the item views and their listeners stay until OnRemove.
        /// </summary>
        private void OnBackClick()
        {
            AchievementsView.gameObject.SetActive(false);         
        }

      
   }
}
