using strange.extensions.command.impl;
using Welravia.Modules.DailyBonus.Service;

namespace Welravia.Modules.DailyBonus.Controller
{
    public class GetDailyBonusCommand : Command
    {
        [Inject]
        public IBaasDailyBonusService DailyBonusService { get; set; }

        /// <summary>
        /// The answer arrives later through DailyBonusResponseObtainedSignal.
        /// </summary>
        public override void Execute()
        {
            // This command finishing does not mean the bonus is known; listeners must wait for the
            // signal.
            DailyBonusService.DailyBonus();
        }
    }
}
