/*
 * Command with an empty Execute that holds an IValidStrategy field.
 */
using strange.extensions.command.impl;

namespace WelraVia.JB.Game
{
public class SetStrategyCommand : Command
{
	public IValidStrategy ValidStrategy;

	public override void Execute()
	{
	}
}
}
