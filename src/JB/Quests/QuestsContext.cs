/*
 * Sets up the quests context: each QuestsView gets a QuestsMediator, and one CheckForQuestSignal
 * instance is shared by everything in this context that injects it.
 */
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using WelraVia.JB;

namespace WelraVia.JB.Quests
{
    public class QuestsContext : SignalContext
    {
        public QuestsContext(ContextView contextView)
            : base(contextView)
        {
        }

        protected override void mapBindings()
        {
            mediationBinder.Bind<QuestsView>().To<QuestsMediator>();
			injectionBinder.Bind<CheckForQuestSignal>().ToSingleton();
		}
    }
}
