/*
 * Creates the shop context when this context view wakes.
 */
using strange.extensions.context.impl;
using UnityEngine;
using WelraVia.JB;

namespace WelraVia.JB.Shop
{
    public class ShopBootstrap : ContextView
    {
        void Awake()
        {
            context = new ShopContext (this); 
        }
    }
}
