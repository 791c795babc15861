/*
 * Unity entry point for the quests scene: on Awake it creates the QuestsContext rooted at this
 * view.
 */
using WelraVia.JB;
using strange.extensions.context.impl;

namespace WelraVia.JB.Quests
{
    public class QuestsBootstrap : ContextView
    {
        void Awake()
        {
            context = new QuestsContext(this);
        }
    }
}
