/*
 * Holds, for each quest category, the quest currently offered, whether that category's quest is
 * open, when one was last completed and an integer update time. It is persisted as a plain object,
 * so all of these public properties are written.
 */
using System;

namespace WelraVia.JB.Quests
{
	public class ActiveQuests : IActiveQuests, IPersistable
	{
		public Quest StoryQuest { get; set; }
		public Quest CommonQuest { get; set; }
		public Quest MultiplayerQuest { get; set; }

		public bool IsCommonQuestOpen { get; set; }
		public bool IsStoryQuestOpen { get; set; }
		public bool IsMultiplayerQuestOpen { get; set; }

		public DateTime LastCommonQuestCompletedTime { get; set; }
		public DateTime LastStoryQuestCompletedTime { get; set; }
		public DateTime LastMultiplayerQuestCompletedTime { get; set; }

		public int CommonQuestUpdateTime { get; set; }
		public int StoryQuestUpdateTime { get; set; }
		public int MultiplayerQuestUpdateTime { get; set; }

	}
}
