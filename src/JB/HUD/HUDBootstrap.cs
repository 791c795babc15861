/*
 * Starts the HUD context on Awake and keeps this object across scene loads.
 */
using UnityEngine;
using strange.extensions.context.impl;

namespace WelraVia.JB.HUD
{
    public class HUDBootstrap : ContextView
    {
        void Awake()
        {
            context = new HUDContext(this);
            DontDestroyOnLoad(this);
        }
    }
}
