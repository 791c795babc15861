/*
 * Defines the quest categories, states and objectives, and the Quest record itself as plain public
 * fields that JSON reads and writes. StagesRemaining is the field CheckForQuestCommand counts
 * down.
 */
namespace WelraVia.JB.Quests
{
    public enum QuestType
    {
        Common,
        Story,
        Multiplayer
    }

    public enum QuestState
    {
        Open,
        Completed,
        Claimed
    }

    public enum QuestObjective
    {
        Kill,
        Episode,
        Elixir
    }

    public class Quest
    {
        public string Name;

        public string Description;

        public QuestType QuestType;

        public QuestState QuestState;

        public QuestObjective QuestObjective;

        public int RewardCoins;

        public int QuestStages;

        public int StagesRemaining;
    }
}
