/*
 * Mutable hint state that CheckForHintsCommand fills in for the one hint it picks: title, info
 * text, button label, scene to load and per-hint flags.
 */
using System;
using System.Collections.Generic;

namespace WelraVia.JB.HintPopups
{
    public class RunningHint
    {
        public string NotificationInfo;
        public string ButtonText;
        public string SceneToLoad;
        public DateTime PlayerBeganTheGameAt;
        public bool PendingNotifications;
        public bool AchievementYetToBeClaimed;
        public bool AchievementYetToBeVisited;
        public bool QuestYetToBeClaimed;
        public bool QuestYetToBeVisited;
        public bool ArenaYetToBeVisited;
        public bool HintFreeItemInShop;
        public bool PlayingMoreThanFiveMinutes;
        public bool CharacterUpgradeYetToBeDone;
        /// <summary>
        /// Set from the player or reset to NONE at the start of each check. The ladder compares
        /// against it to skip hints already reached.
        /// </summary>
        public HintType LastShownHintType;
        public string Title;
        public bool IsRedirect;
        public string NextHintToShow;
        public bool CancelView;
        /// <summary>
        /// Keyed by HintType names, with every entry starting false.
        /// </summary>
        public Dictionary<string, bool> Hints = new Dictionary<string, bool>();


        /// <summary>
        /// Title, IsRedirect, NextHintToShow, CancelView and CharacterUpgradeYetToBeDone are not
        /// set here and keep their C# defaults of null or false. PlayerBeganTheGameAt records when
        /// this instance was built.
        /// </summary>
        public RunningHint()
        {
            NotificationInfo = string.Empty;
            ButtonText = string.Empty;
            SceneToLoad = string.Empty;
            PlayerBeganTheGameAt = DateTime.Now;
            PendingNotifications = false;
            AchievementYetToBeClaimed = false;
            AchievementYetToBeVisited = false;
            QuestYetToBeClaimed = false;
            QuestYetToBeVisited = false;
            ArenaYetToBeVisited = false;
            HintFreeItemInShop = false;
            PlayingMoreThanFiveMinutes = false;
            LastShownHintType = HintType.NONE;
            // Dictionary.Add throws on a repeated key, so each hint type name can be added only
            // once.
            Hints.Add(HintType.ACHIEVEMENTS_CLAIM.ToString(), false);
            Hints.Add(HintType.VISIT_ACHIEVEMENTS.ToString(), false);
            Hints.Add(HintType.QUESTS_CLAIM.ToString(), false);
            Hints.Add(HintType.VISIT_QUESTS.ToString(), false);
            Hints.Add(HintType.VISIT_ARENA.ToString(), false);
            Hints.Add(HintType.VISIT_DECK.ToString(), false);
            Hints.Add(HintType.VISIT_OFFER_WALL.ToString(), false);
        }

        /// <summary>
        /// Only code in the same assembly can set this. Until the first check it holds the enum's
        /// zero value.
        /// </summary>
        public HintType HintToShow { get; internal set; }

    }
}
