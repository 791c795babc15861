using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace WelraVia.JB.Achievements
{
    /// <summary>
    /// One achievement row: name, description, reward, progress, and a claim button that sends the row.
    /// </summary>
    public class AchievementsItemView : View
    {
        public Text AchievementName;
        public Text AchievementDescription;
        public Text AchievementReward;
        public Text AchievementCompleted;
        public Slider AchievementsProgress;
        public Button AchievementClaimButton;
        /// <summary>
        /// Sends the row itself, so a listener can read both Achievement and NameValueAchievement
        /// from it.
        /// </summary>
        internal Signal<AchievementsItemView> ClickedSignal = new Signal<AchievementsItemView>();
        public Achievement Achievement { get; private set; }
        public KeyValuePair<string, Achievement> NameValueAchievement { get; private set; }

        /// <summary>
        /// Must run before OnClaimClick; until then Achievement is null and NameValueAchievement
        /// holds its default.
        /// </summary>
        public void Initialize(Achievement achievement, KeyValuePair<string, Achievement> nameValueAchievement)
        {
            Achievement = achievement;
            NameValueAchievement = nameValueAchievement;
        }

        public void OnClaimClick()
        {
            ClickedSignal.Dispatch(this);
        }
    }
}
