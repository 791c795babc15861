#region Header

using UnityEngine;

#endregion

namespace WelraVia.JB.Login
{
    /// <summary>
    /// Entry point for the login scene; Awake creates its context.
    /// </summary>
    public class LoginBootstrap : strange.extensions.context.impl.ContextView
    {
        #region Methods

        void Awake()
        {
            context = new LoginContext(this);
        }

        #endregion
    }
}
