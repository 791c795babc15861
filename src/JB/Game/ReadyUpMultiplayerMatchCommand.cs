/*
 * Command that only logs a ready-up message when executed; OnMultiplayerMatchReady likewise only
 * logs a message.
 */
using strange.extensions.command.impl;
using Welravia.Modules.RT.Service;

namespace WelraVia.JB.Game
{
	public class ReadyUpMultiplayerMatchCommand : Command
	{
		[Inject]
		public IBaasRTMultiplayerService MultiplayerService { get; set; }
		
		public override void Execute()
		{
			UnityEngine.Debug.Log ("Ready up multiplayer game...");
		}


        public void OnMultiplayerMatchReady()
		{
            UnityEngine.Debug.Log ("Multiplayer match ready and set.");
		}
	}
}
