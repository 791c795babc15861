/*
 * Login mediator whose lifecycle and handler methods all have empty bodies, so none of them does
 * anything. Unlike the other mediators here, it carries no Mediates attribute.
 */
using WelraVia.Analytics;
using WelraVia.Gamesparks;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Login
{
    public class LoginMediator : Mediator
    {
        public override void OnRegister()
        {
        }

        public override void OnRemove()
        {
        }

        void OnClick(LoginButtonType type)
        {
        }

        void OnLogin()
        {
        }

        void OnLoginResponse(LoginResponseDataObject response)
        {
        }
    }
}
