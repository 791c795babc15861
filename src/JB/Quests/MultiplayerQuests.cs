/*
 * Holds the multiplayer quest list, which starts as an empty list rather than null, and a refresh
 * interval in hours.
 */
using System.Collections.Generic;

namespace WelraVia.JB.Quests
{
    public class MultiplayerQuests : IMultiplayerQuests, IQuests, IPersistable
    {
        public MultiplayerQuests()
        {
            QuestList = new List<Quest>();
        }

        public int RefreshTime_Hours { get; set; }
        #region IMultiplayerQuests implementation

        public List<Quest> QuestList { get; set; }
        #endregion
    }
}
