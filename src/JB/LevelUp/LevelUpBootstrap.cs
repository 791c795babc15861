/*
 * Scene root for the level-up screen: Awake creates LevelUpContext with this object as its context
 * view.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace WelraVia.JB.LevelUp
{
    public class LevelUpBootstrap : ContextView
    {
        private void Awake()
        {
            context = new LevelUpContext(this);
        }
    }
}
