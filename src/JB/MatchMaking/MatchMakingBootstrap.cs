/*
 * Scene entry point that creates the match-making context when Unity calls Awake.
 */
using strange.extensions.context.impl;

namespace WelraVia.JB.MatchMaking
{
    public class MatchMakingBootstrap : ContextView
    {
        void Awake()
        {
            context = new MatchMakingContext(this);
        }
    }
}
