/*
 * Holds the common quest list, which starts as an empty list rather than null, and a refresh
 * interval in hours.
 */
using System.Collections.Generic;

namespace WelraVia.JB.Quests
{
    public class CommonQuests : ICommonQuests, IQuests, IPersistable
    {
        public CommonQuests()
        {
            QuestList = new List<Quest>();
        }

        public List<Quest> QuestList { get; set; }

        public int RefreshTime_Hours { get; set; }
    }
}
