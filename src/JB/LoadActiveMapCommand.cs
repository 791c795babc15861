/*
 * Starts loading, asynchronously, the scene named by the active area's MapName; the call returns
 * before that scene finishes loading.
 */
using UnityEngine;

using strange.extensions.command.impl;

namespace WelraVia.JB
{
    public class LoadActiveMapCommand : Command
    {
        public LoadActiveMapCommand()
        {
        }

        [Inject]
        public IConfiguration Configuration { get; set; }

        public override void Execute()
        {
            Application.LoadLevelAsync(Configuration.ActiveArea.MapName);
        }
    }
}
