using System;
using System.Collections.Generic;

namespace WelraVia.JB.Quests
{
	/// <summary>
	/// Each of the three quest kinds has its own slot, open flag, last completion time and int
	/// update time.
	/// </summary>
	public interface IActiveQuests : IPersistable
	{
		Quest StoryQuest { get; set; }
		Quest CommonQuest { get; set; }
		Quest MultiplayerQuest { get; set; }
		bool IsCommonQuestOpen { get; set; }
		bool IsStoryQuestOpen { get; set; }
		bool IsMultiplayerQuestOpen { get; set; }
		DateTime LastCommonQuestCompletedTime { get; set; }
		DateTime LastStoryQuestCompletedTime { get; set; }
		DateTime LastMultiplayerQuestCompletedTime { get; set; }
		int CommonQuestUpdateTime { get; set; }
		int StoryQuestUpdateTime { get; set; }
		int MultiplayerQuestUpdateTime { get; set; }
	}

	public interface IQuests : IPersistable
	{
		int RefreshTime_Hours { get; set; }
		List<Quest> QuestList { get; set; }
	}
}
