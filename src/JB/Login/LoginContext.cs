/*
 * Login scene context; its mapBindings adds no bindings, scans or commands of its own.
 */
using UnityEngine;

namespace WelraVia.JB.Login
{
    public class LoginContext : SignalContext
    {
        public LoginContext(strange.extensions.context.impl.ContextView contextView) : base(contextView) { }
        protected override void mapBindings()
        {
        }
    }
}
