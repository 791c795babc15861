namespace Welravia.Modules.Tournament
{
    /// <summary>
    /// A reward to give the player: a consumable name and an amount.
    /// </summary>
    public class PlayerRewards
    {
        public string RewardType { get; set; }
        public int RewardValue { get; set; }
    }
}
