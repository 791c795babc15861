/*
 * Holds an area's map name and game name, fixed at construction, plus a visibility flag that can
 * change later.
 */
namespace WelraVia.JB
{
	public class Area
	{
		public Area (string mapName, string gameName, bool visible)
		{
			MapName = mapName;
			GameName = gameName;
			Visible = visible;
		}

		public string MapName { get; private set; }

		public string GameName { get; private set; }

		public bool Visible { get; set; }
	}
}
