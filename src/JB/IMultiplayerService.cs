namespace WelraVia.JB
{
	/// <summary>
	/// Binding key of MultiplayerService; nothing injects it, so it declares no members.
	/// </summary>
	public interface IMultiplayerService
	{
	}
}
