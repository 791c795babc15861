/*
 * Login view whose Initialize, click and value-change methods all have empty bodies and which
 * declares no signals or fields, so calling any of them has no effect.
 */
using WelraVia.Analytics;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using UnityEngine;

namespace WelraVia.JB.Login
{
    public class LoginView : View
    {
        internal void Initialize()
        {
        }

        public void OnLoginClick()
        {
        }

        public void OnBackClick()
        {
        }

        public void OnPasswordValueChange()
        {
        }
    }
}
