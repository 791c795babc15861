/*
 * Loads the player from the project's resource root while the command is retained. The callback
 * delivers both a player and an opponent, which are bound as cross-context singletons for IPlayer
 * and IOpponent before the command is released.
 */
using strange.extensions.command.impl;

namespace WelraVia.JB
{
	public class LoadPlayersCommand : Command
	{
		public LoadPlayersCommand ()
		{
		}

		[Inject]
		public IPlayerService PlayerService{ get; set; }
		[Inject]
		public ProjectConfiguration ProjectConfiguration{ get; set; }

		public override void Execute ()
		{
			Retain ();

			// AddOnce is registered before LoadPlayer, so even a dispatch during that call reaches
			// BindPlayer.
			PlayerService.PlayerLoadedSignal.AddOnce (BindPlayer);
			PlayerService.LoadPlayer (ProjectConfiguration.ResourceRoot);
		}

		private void BindPlayer (IPlayer player,IOpponent opponent )
		{
			injectionBinder.Bind<IOpponent> ().ToValue (opponent).ToSingleton ().CrossContext ();
			injectionBinder.Bind<IPlayer> ().ToValue (player).ToSingleton ().CrossContext ();
			Release ();
		}
	}
}
