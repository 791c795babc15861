using WelraVia.Analytics;
using UnityEngine;

namespace WelraVia.JB.Loading
{
    /// <summary>
    /// Context for the loading scene. The annotation scan picks up mediators in WelraVia.JB, and
    /// LoadNextSceneSignal starts the scene load.
    /// </summary>
    public class LoadingContext : SignalContext
    {
        public LoadingContext(strange.extensions.context.impl.ContextView contextView) : base(contextView) { }

        protected override void mapBindings()
        {
            implicitBinder.ScanForAnnotatedClasses(new string[] { "WelraVia.JB" });

            // One shared instance so the mediator's dispatch reaches the command mapped below.
            injectionBinder.Bind<LoadNextSceneSignal>().ToSingleton();

            commandBinder.Bind<LoadNextSceneSignal>().To<LoadNextSceneCommand>();
        }
    }
}
