/*
 * Holds the story quest list, which starts as an empty list rather than null, and a refresh
 * interval in hours.
 */
using System.Collections.Generic;

namespace WelraVia.JB.Quests
{
    public class StoryQuests : IStoryQuests, IQuests, IPersistable
    {
        public StoryQuests()
        {
            QuestList = new List<Quest>();
        }

        public int RefreshTime_Hours { get; set; }

        public List<Quest> QuestList { get; set; }
    }
}
