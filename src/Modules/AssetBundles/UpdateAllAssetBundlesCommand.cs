/*
 * A command that asks the injected asset-bundle service to check for bundle updates.
 */
using strange.extensions.command.impl;
using UnityEngine;

namespace Welravia.Modules.AssetBundles
{
    public class UpdateAllAssetBundlesCommand : Command
    {
        [Inject]
        public IAssetBundleService AssetBundleService { get; set; }

        public override void Execute()
        {
            this.AssetBundleService.CheckForBundlesUpdates();
        }
    }
}
