/*
 * Advances the active quest whose objective matches the injected QuestObjective: Kill goes to the
 * common quest, Episode goes to the story quest, and any other objective does nothing. A quest
 * advances only if it exists, its category is open and it is not yet Completed.
 */
using strange.extensions.command.impl;
using UnityEngine;

namespace WelraVia.JB.Quests
{
	public class CheckForQuestCommand : Command
	{
		#region Injected Objects


		[Inject]
		public QuestObjective QuestObjective { get; set; }

		[Inject]
		public IActiveQuests ActiveQuests { get; set; }

		[Inject]
		public ICommonQuests CommonQuests { get; set; }

		[Inject]
		public IMultiplayerQuests MultiplayerQuests { get; set; }

		[Inject]
		public IStoryQuests StoryQuests { get; set; }

		[Inject]
		public IPlayer Player { get; set; }

		#endregion


		public override void Execute()
		{

			switch (QuestObjective)
			{
				case QuestObjective.Kill:
					if (ActiveQuests.CommonQuest?.QuestObjective == QuestObjective && ActiveQuests.IsCommonQuestOpen && ActiveQuests.CommonQuest.QuestState != QuestState.Completed)
					{
						// The count is decremented before it is tested. A quest with
						// StagesRemaining 3 completes on the third matching event, when the count
						// reaches 0, and one already at 0 or below completes on the next event.
						if (--ActiveQuests.CommonQuest.StagesRemaining <= 0)
						{
							ActiveQuests.CommonQuest.QuestState = QuestState.Completed;

						}
					}
					break;
				case QuestObjective.Episode:
					if (ActiveQuests.StoryQuest?.QuestObjective == QuestObjective && ActiveQuests.IsStoryQuestOpen && ActiveQuests.StoryQuest.QuestState != QuestState.Completed)
					{
						if (--ActiveQuests.StoryQuest.StagesRemaining <= 0)
						{
							ActiveQuests.StoryQuest.QuestState = QuestState.Completed;

						}
					}
					break;
			}
		}
	}
}
