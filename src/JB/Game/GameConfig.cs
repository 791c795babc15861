/*
 * Static holder for the currently selected character view, shared app-wide.
 */
namespace WelraVia.JB.Game
{
	public static class GameConfig
	{
		public static CharacterView SelectedCharacter{get;set;}
	}
}
