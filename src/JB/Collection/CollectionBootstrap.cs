/*
 * Creates the collection scene's StrangeIoC context when this object wakes, passing itself as the
 * context view.
 */
using UnityEngine;
using strange.extensions.context.impl;
using WelraVia.JB.MainMenu;

namespace WelraVia.JB.Collection
{
    public class CollectionBootstrap : ContextView
    {
        void Awake()
        {
            context = new CollectionContext(this);
        }
    }
}
