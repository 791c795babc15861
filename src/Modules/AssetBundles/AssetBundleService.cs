using System;
using System.Collections;
using UnityEngine;
using WelraVia.JB.Game;

namespace Welravia.Modules.AssetBundles
{
	/// <summary>
	/// No bundle server is configured, so no bundle is ever loaded: the update check finds none,
	/// and a character asked for by name comes from Resources "CharacterPrefabs/Name".
	/// </summary>
	public class AssetBundleService : IAssetBundleService
	{
		public void CheckForBundlesUpdates()
		{
			Debug.Log("AssetBundles: no bundle updates");
		}

		public IEnumerator LoadCharacterFromLoadedBundles(string characterName, Action<SherkhanView> result)
		{
			result(UnityEngine.Object.Instantiate(Resources.Load<SherkhanView>("CharacterPrefabs/" + characterName)));
			yield break;
		}

		public bool CheckIfAssetBundleExists(string name)
		{
			return false;
		}
	}
}
