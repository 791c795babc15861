using System;
using System.Collections;
using WelraVia.JB.Game;

namespace Welravia.Modules.AssetBundles
{
	public interface IAssetBundleService
	{
		void CheckForBundlesUpdates();
		/// <summary>
		/// The loaded view is handed to the callback; the IEnumerator return value carries no view.
		/// </summary>
		IEnumerator LoadCharacterFromLoadedBundles(string characterName, Action<SherkhanView> result);
		bool CheckIfAssetBundleExists(string name);
	}
}
