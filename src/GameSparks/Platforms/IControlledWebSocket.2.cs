namespace GameSparks.Platforms
{
	/// <summary>
	/// The Trigger methods let the caller raise socket events itself; Update reports a bool.
	/// </summary>
	public interface IControlledWebSocket : IGameSparksWebSocket
	{
		void TriggerOnClose();
		void TriggerOnOpen();
		void TriggerOnError(string message);
		void TriggerOnMessage(string message);
		bool Update();

		/// <summary>
		/// For debug only
		/// </summary>
		int SocketId { get;}
	}
}
