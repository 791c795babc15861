using UnityEngine;
using strange.extensions.mediation.impl;
using Welravia.Modules.RT.Service;

namespace WelraVia.JB.Game
{
    /// <summary>
    /// Sets up the tiger view once StrangeIoC registers it; MultiplayerService is injected here but
    /// not used.
    /// </summary>
    [Mediates(typeof(SherkhanView))]
    public class SherkhanMediator:Mediator
    {
        [Inject]
        public SherkhanView SherkhanView { get; set; }

        /// <summary>
        /// Injected service which use for multiplayer functionality.
        /// </summary>
        [Inject]
        public IBaasRTMultiplayerService MultiplayerService { get; set; }


        /// <summary>
        /// this function initialize sher khan view when the game is registered.
        /// </summary>
        public override void OnRegister()
        {
            SherkhanView.Initialize();
        }
    }
}
