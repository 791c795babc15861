/*
 * Registers the asset-bundle module with the Strange injection container. The service and both
 * signals are bound as cross-context singletons, so all contexts share the same instances.
 */
using WelraVia.Core;
using strange.extensions.context.impl;

namespace Welravia.Modules.AssetBundles
{
    public class AssetBundlesBindings : Bindings
    {
        public AssetBundlesBindings(MVCSContext context) : base(context) { }

        public override void Bind()
        {
            // Calls the base bindings before adding this module's own bindings.
            base.Bind();

            injectionBinder.Bind<IAssetBundleService>().To<AssetBundleService>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdateAllAssetBundlesSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdateDownloadProgressSignal>().ToSingleton().CrossContext();
        }
    }
}
