/*
 * Stamps the player's last achievements visit with the local current time, the value
 * CheckForHintsCommand measures its five-day visit hint from.
 */
using System;
using strange.extensions.command.impl;
using WelraVia.JB.Achievements;
using UnityEngine;

namespace WelraVia.JB.HintPopups
{
    public class AchievementsVisitedCommand : Command
    {
        [Inject] public IPlayer Player{get;set;}

        public override void Execute()
        {
            Player.LastVisitedTimeOfAchievement = DateTime.Now;
        }
    }
}
