/*
 * A Strange signal with no payload, bound as a cross-context singleton.
 */
using strange.extensions.signal.impl;

namespace Welravia.Modules.AssetBundles
{
    public class UpdateAllAssetBundlesSignal : Signal {}
}
