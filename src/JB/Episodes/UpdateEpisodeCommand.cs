/*
 * Strange command that loads the episode named by the injected NewEpisodeName through the episode
 * service. It then copies that episode into the injected shared IEpisode in place, so every holder
 * of that instance sees the change.
 */
using System;
using strange.extensions.command.api;
using strange.extensions.command.impl;

namespace WelraVia.JB.Episodes
{
    public class UpdateEpisodeCommand : Command
    {
        [Inject]
        public IEpisode Episode { get; set; }

        [Inject]
        public String NewEpisodeName { get; set; }

        [Inject]
        public IEpisodeService EpisodeService { get; set; }

		public override void Execute ()
		{
			Episode.UpdateTo (EpisodeService.GetEpisode (NewEpisodeName));
		}
	}
}
