using UnityEngine;

namespace WelraVia.Atlas
{
	/// <summary>
	/// Sprites by atlas and name, loaded from Resources "atlas/name".
	/// </summary>
	public class AtlasManager
	{
		private static AtlasManager instance;

		public static AtlasManager GetInstance()
		{
			if (instance == null)
			{
				instance = new AtlasManager();
			}
			return instance;
		}

		public Sprite GetSprite(string atlas, string name)
		{
			return Resources.Load<Sprite>(atlas + "/" + name);
		}
	}
}
