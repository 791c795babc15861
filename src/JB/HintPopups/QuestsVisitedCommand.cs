/*
 * Records the current local time as the player's last quest visit, the stamp that the five-day
 * quest hint in CheckForHintsCommand compares against.
 */
using System;
using strange.extensions.command.impl;
using UnityEngine;

namespace WelraVia.JB.HintPopups
{
    public class QuestsVisitedCommand : Command
    {
        [Inject]
        public IPlayer Player { get; set; }

        public override void Execute()
        {
            Player.LastVisitedTimeOfQuest = DateTime.Now;
        }
    }
}
