using strange.extensions.command.impl;



namespace WelraVia.JB.Game
{
	/// <summary>
	/// Only logs a message.
	/// </summary>
	public class blablaCommand : Command

	{
		public blablaCommand ()
		{
		}

		public override void Execute()
		{
			UnityEngine.Debug.Log("okay tested");
		}
	}
}
