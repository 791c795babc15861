/*
 * Builds the achievement list UI from the achievement data and the player's progress.
 * SetAchievements writes the completed/total header, then walks the data and shows at most one
 * achievement each of the Units, Battles and DeckBuilder types, taking the first met in
 * enumeration order. ShowAchievement clones the item template, fills in its texts and lets
 * CheckAchievementCompleted choose between a claim button and a progress bar. It then parents the
 * clone under ContainerTransform and records it in ItemsView. Initialize must be called before any
 * of this, as it creates ItemsView and the signals.
 */
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using WelraVia.JB.Collection;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Achievements
{
    public class AchievementsView : View
    {
        public RectTransform ContainerTransform;
        public AchievementsItemView AchievementsItemView;
        public Text AchievementsCompleted;
        internal Signal<AchievementsButtonType> ClickedSignal;
        bool firstUnitsAchievement = true;
        bool firstBattleAchievement = true;
        bool firstDeckBuilderAchievement = true;

        /// <summary>
        /// Maps each shown achievement's Name to its item view; the mediator uses it to subscribe
        /// to, unsubscribe from and destroy the items.
        /// </summary>
        internal IDictionary<string, AchievementsItemView> ItemsView { get; set; }
        

        internal Signal BackClickedSignal { get; set; }

          internal void Initialize()
        {
            ItemsView = new Dictionary<string, AchievementsItemView>();
            ClickedSignal = new Signal<AchievementsButtonType>();
            BackClickedSignal = new Signal();
           
        }

        /// <summary>
        /// Plays the click sound by instantiating its prefab, then notifies listeners; hiding the
        /// view is left to the mediator.
        /// </summary>
        public void OnBackClick()
        {
            Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
            BackClickedSignal.Dispatch();            
        }

        internal void SetAchievements(IAchievementsData achievementsData,IPlayer player,IActiveCharacterCollection activeCharacterCollection)
        {   int total = achievementsData.Count + player.NumberOfAchievementsCompleted;
            // The total counts every remaining entry, Arena and FriendlyChallenges ones included,
            // plus those already claimed. With 7 left and 3 claimed, the header reads 3/10.
            AchievementsCompleted.text = string.Format("{0}/{1}",player.NumberOfAchievementsCompleted,total);
            // These flags are fresh on each call and let only the first achievement of each shown
            // type through.
            bool firstUnits = true;
            bool firstBattles = true;
            bool firstDeckBuilder = true;
            foreach (var item in achievementsData)
            {
                // Arena and FriendlyChallenges achievements are never listed here, though they
                // still count toward the total.
                if(item.Value.AchievementType == AchievementType.Arena || item.Value.AchievementType == AchievementType.FriendlyChallenges)
                    continue;
            if (item.Value.AchievementType == AchievementType.Units)
            {
                if (firstUnits)
                {
                    ShowAchievement(item, player,activeCharacterCollection);
                    firstUnits= false;
                }
            }
            if (item.Value.AchievementType == AchievementType.Battles)
            {
                if (firstBattles)
                {
                ShowAchievement(item, player,activeCharacterCollection);
                        firstBattles = false;
                }
            }
            if (item.Value.AchievementType == AchievementType.DeckBuilder)
            {
                if (firstDeckBuilder)
                {
                ShowAchievement(item, player,activeCharacterCollection);
                        firstDeckBuilder = false;
                }
            }
            }             

        }

        /// <summary>
        /// Sets one item's completion state. Units compare NumberOfUnitsDefeated with Stages, and
        /// Battles compare NumberOfWins with Stages. DeckBuilder counts the active characters at or
        /// above LevelNeeded. A met goal shows the claim button and hides the progress bar.
        /// </summary>
        void CheckAchievementCompleted(KeyValuePair<string, Achievement> namePairAchievement, AchievementsItemView achievementsItem, IPlayer Player, IActiveCharacterCollection activeCharacterCollection)
        {
            if (namePairAchievement.Value.AchievementType == AchievementType.Units)
            {
                if (Player.NumberOfUnitsDefeated >= namePairAchievement.Value.Stages)
                {
                    achievementsItem.AchievementClaimButton.gameObject.SetActive(true);
                    achievementsItem.AchievementsProgress.gameObject.SetActive(false);
                }
                else
                {
                    // For an unfinished goal, the label and slider show the raw counter against
                    // Stages. For example, 12 units defeated of 20 gives "12/ 20" and a slider at
                    // 12 on a 0 to 20 range.
                    int stages = namePairAchievement.Value.Stages;
                    int stagesRemaining = namePairAchievement.Value.StagesRemaining;
                    int added = stages - stagesRemaining;
                  achievementsItem.AchievementCompleted.text = string.Format("{0}/ {1}", Player.NumberOfUnitsDefeated, stages);
                    achievementsItem.AchievementsProgress.maxValue = stages;
                    achievementsItem.AchievementsProgress.minValue = 0;
                    achievementsItem.AchievementsProgress.value = Player.NumberOfUnitsDefeated;
                    achievementsItem.AchievementsProgress.gameObject.SetActive(true);
                    achievementsItem.AchievementClaimButton.gameObject.SetActive(false);
                    firstUnitsAchievement = false;
                }
            }
            if (namePairAchievement.Value.AchievementType == AchievementType.Battles)
            {
                if (Player.NumberOfWins >=  namePairAchievement.Value.Stages)
                {
                    achievementsItem.AchievementClaimButton.gameObject.SetActive(true);
                    achievementsItem.AchievementsProgress.gameObject.SetActive(false);
                }
                else
                {
                    int stages = namePairAchievement.Value.Stages;
                    int stagesRemaining = namePairAchievement.Value.StagesRemaining;
                    int added = stages - stagesRemaining;
                    achievementsItem.AchievementCompleted.text = string.Format("{0}/ {1}", Player.NumberOfWins, stages);
                    achievementsItem.AchievementsProgress.maxValue = stages;
                    achievementsItem.AchievementsProgress.minValue = 0;
                    achievementsItem.AchievementsProgress.value = Player.NumberOfWins;
                    achievementsItem.AchievementsProgress.gameObject.SetActive(true);
                    achievementsItem.AchievementClaimButton.gameObject.SetActive(false);
                    firstBattleAchievement = false;
                }
            }
            else if (namePairAchievement.Value.AchievementType == AchievementType.DeckBuilder)
            {
                // DeckBuilder starts in the in-progress state and switches to the claim button
                // only when enough characters qualify; its label and slider are written in both
                // cases.
                achievementsItem.AchievementsProgress.gameObject.SetActive(true);
                achievementsItem.AchievementClaimButton.gameObject.SetActive(false);
                int stages = namePairAchievement.Value.Stages;
                int level = namePairAchievement.Value.LevelNeeded;
                int noOfUnitsleveled=0;
                // Example: with LevelNeeded 3 and character levels 5, 3 and 2, the count is 2;
                // with Stages 4 the label reads "2/ 4" and no claim is offered.
                foreach (var item in activeCharacterCollection.Values)
                {
                    if (item.Level >= level)
                        noOfUnitsleveled++;
                }
                if (noOfUnitsleveled >= stages )
                {
                    achievementsItem.AchievementClaimButton.gameObject.SetActive(true);
                    achievementsItem.AchievementsProgress.gameObject.SetActive(false);
                }
                    achievementsItem.AchievementCompleted.text = string.Format("{0}/ {1}", noOfUnitsleveled, stages); 
                    achievementsItem.AchievementsProgress.maxValue = stages;
                    achievementsItem.AchievementsProgress.minValue = 0;
                    achievementsItem.AchievementsProgress.value = noOfUnitsleveled;
                    firstDeckBuilderAchievement = false;
            }
        }

        private void ShowAchievement(KeyValuePair<string, Achievement> nameAchievementPair, IPlayer player,IActiveCharacterCollection activeCharacterCollection)
        {
            Achievement achievement = nameAchievementPair.Value;
            // Clones the template, so the template itself stays unchanged and each achievement
            // gets its own instance.
            AchievementsItemView itemView = Instantiate(AchievementsItemView);
                itemView.AchievementName.text = achievement.Name;
                 itemView.AchievementDescription.text = achievement.Description;
                itemView.AchievementReward.text = achievement.RewardCoins.ToString();
                CheckAchievementCompleted(nameAchievementPair,itemView,player,activeCharacterCollection);
                itemView.Initialize(achievement,nameAchievementPair);
                // Passing false keeps the clone's local layout values instead of its world
                // position, so it fits the container's layout.
                itemView.transform.SetParent(ContainerTransform, false);
                itemView.gameObject.SetActive(true);
                // Keyed by Name, so two shown achievements with the same Name would make this
                // Dictionary Add throw.
                ItemsView.Add(achievement.Name, itemView);
        }

    }
}
