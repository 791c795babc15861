using System;
using strange.extensions.command.impl;
using Welravia.Modules.DailyBonus.Service;
using WelraVia.JB;

namespace Welravia.Modules.DailyBonus.Controller
{
    public class UpdateDailyBonusVariablesCommand : Command
    {
        [Inject]
        public DailyBonusResponse Response { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public IBaasDailyBonusService DailyBonusService { get; set; }

        [Inject]
        public ShowDailyBonusSignal ShowDailyBonusSignal { get; set; }

        /// <summary>
        /// A granted bonus moves the streak to the server's day and starts the next 24 hours from
        /// now; the claim popup and the wheel are then shown.
        /// </summary>
        public override void Execute()
        {
            Player.IsDailyBonusEligible = Response.BonusEligible;
            if (Response.BonusEligible)
            {
                Player.ConsecutiveDays = Response.Day;
                Player.BonusClaimDate = DateTime.Now;
                Player.DailyBonusType = Response.BonusType;
                Player.DailyBonusValue = Response.BonusValue;
                DailyBonusService.SpinnerBonus(Response.Spinner);
            }
            ShowDailyBonusSignal.Dispatch(Response);
        }
    }
}
