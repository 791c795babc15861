/*
 * Final step of the start sequence: it clears the recorded last scene name, requests the MainMenu
 * scene load, then dispatches LoadEpisodeSignal with the configured active episode name, which
 * runs LoadEpisodeCommand.
 */
using WelraVia.JB.Episodes;
using strange.extensions.command.impl;
using UnityEngine;
using strange.extensions.injector.api;

namespace WelraVia.JB.Main
{
    public class StartMainCommand : Command
    {
        [Inject]
        public IConfiguration Configuration { get; set; }

        [Inject]
        public LoadEpisodeSignal LoadEpisodeSignal { get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { get; set; }

        [Inject]
        public SceneConfiguration SceneConfiguration { get; set; }
        public override void Execute()
        {
            SceneConfiguration.LastSceneName = string.Empty;
            Application.LoadLevel("MainMenu");
            LoadEpisodeSignal.Dispatch(Configuration.ActiveEpisodeName);
        }
    }
}
