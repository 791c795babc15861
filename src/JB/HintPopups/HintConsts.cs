/*
 * Holds the popup text pairs, an info line and a button label, that CheckForHintsCommand copies
 * into RunningHint for each hint type.
 */
using System;
using strange.extensions.signal.impl;

namespace WelraVia.JB.HintPopups
{
    /// <summary>
    /// The members are static fields, not const, so any code can reassign them at run time, and
    /// later hints would show the new text.
    /// </summary>
    public static class HintConsts
    {
		public static string AchievementClaimInfo = "Claim your Achievement Reward";
		public static string AchievementClaimButton = "Claim";

		public static string AchievementProgressInfo = "Check Achievements in Progress";
		public static string AchievementProgressButton = "Visit";

		public static string QuestClaimInfo = "Claim your Quest Reward";
		public static string QuestClaimButton = "Claim";

		public static string QuestProgressInfo = "Check Quests in Progress";
		public static string QuestProgressButton = "Visit";

		public static string ArenaProgressInfo = "Fight Arena Battles and Unlock Player vs Player";
		public static string ArenaProgressButton = "Visit";

		public static string FreeCoinsOfferwallInfo = "Claim Free Coins in Shop";
		public static string FreeCoinsOfferwallButton = "Visit";

		public static string CharacterUpgradeInfo = "Character upgrades available";
		public static string CharacterUpgradeButton = "Upgrade";

    }
}
