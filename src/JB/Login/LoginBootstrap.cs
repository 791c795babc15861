#region Header

using UnityEngine;

#endregion

namespace WelraVia.JB.Login
{
    /// <summary>
    /// Entry point for the login scene; Awake creates no context yet.
    /// </summary>
    public class LoginBootstrap : strange.extensions.context.impl.ContextView
    {
        #region Methods

        void Awake()
        {
        }

        #endregion
    }
}
