namespace WelraVia.JB
{
	/// <summary>
	/// Injected by the outro and story popups, which call nothing on it.
	/// </summary>
	public interface IContentService
	{
	}
}
