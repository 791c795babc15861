namespace Welravia.Modules.Tournament
{
    /// <summary>
    /// A claimed tournament prize: the consumable, the amount and the server's message.
    /// </summary>
    public class Reward
    {
        public Reward(bool hasReward, string rewardType, int rewardValue, string rewardMessage)
        {
            HasReward = hasReward;
            RewardType = rewardType;
            RewardValue = rewardValue;
            RewardMessage = rewardMessage;
        }

        public bool HasReward { get; private set; }
        public string RewardType { get; private set; }
        public int RewardValue { get; private set; }
        public string RewardMessage { get; private set; }
    }
}
