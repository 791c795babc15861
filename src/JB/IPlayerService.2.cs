using strange.extensions.signal.impl;

namespace WelraVia.JB
{
	public interface IPlayerService
	{
		/// <summary>
		/// LoadPlayer returns nothing, so the player comes back only through this signal, paired
		/// with an opponent.
		/// </summary>
		Signal<IPlayer, IOpponent> PlayerLoadedSignal { get; }
		void LoadPlayer(string path);
	}
}
