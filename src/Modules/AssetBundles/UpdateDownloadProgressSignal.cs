/*
 * A Strange signal that carries a single float value for download progress.
 */
using strange.extensions.signal.impl;

namespace Welravia.Modules.AssetBundles
{
    public class UpdateDownloadProgressSignal : Signal<float>  {}
}
