/*
 * Creates the arena scene's StrangeIoC context when this object wakes, passing itself as the
 * context view.
 */
using UnityEngine;
using strange.extensions.context.impl;

namespace WelraVia.JB.Arena
{
    public class ArenaBootstrap : ContextView
    {
        void Awake()
        {
            context = new ArenaContext(this);
        }
    }
}
