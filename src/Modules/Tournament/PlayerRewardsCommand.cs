using strange.extensions.command.impl;
using WelraVia.JB;

namespace Welravia.Modules.Tournament
{
    public class PlayerRewardsCommand : Command
    {
        [Inject]
        public PlayerRewards PlayerRewards { get; set; }

        [Inject]
        public AddToPlayerConsumablesSignal AddToPlayerConsumablesSignal { get; set; }

        public override void Execute()
        {
            // RewardType is used as the consumable key, as WonDailyBonusCommand does with ItemType
            // names.
            AddToPlayerConsumablesSignal.Dispatch(PlayerRewards.RewardType, PlayerRewards.RewardValue);
        }
    }
}
