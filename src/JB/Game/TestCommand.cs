/*
 * Command that writes a fixed log line when executed.
 */
using strange.extensions.command.impl;



namespace WelraVia.JB.Game
{
	public class TestCommand : Command

	{
		public TestCommand ()
		{
		}

		public override void Execute()
		{
			UnityEngine.Debug.Log("okay tested");
		}
	}
}
