/*
 * On Awake, builds the loading scene's LoadingContext with this object as its context view.
 */
using UnityEngine;
using strange.extensions.context.impl;

namespace WelraVia.JB.Loading
{
    public class LoadingBootstrap : ContextView
    {
        public void Awake()
        {
            context = new LoadingContext(this);
        }
    }
}
