using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Core;
using strange.extensions.signal.impl;
using UnityEngine;
using Welravia.Modules.Login;
using Welravia.Modules.Login.Service;
using Welravia.RewardedMoments.Signals;
using Welravia.ThirdPartyServiceResolvers.Facebook;

namespace Welravia.Modules.Impl.GSBaaS.Login
{
    /// <summary>
    /// Signs the player in on GameSparks. A success sets the player ID and raises
    /// SuccessfullyLoggedinSignal before the answer goes out to the screens.
    /// </summary>
    public class LoginService : IBaasLoginService
    {
        [Inject]
        public RegistrationResponseObtainedSignal RegistrationResponseObtainedSignal { get; set; }

        [Inject]
        public FacebookConnectResponseObtainedSignal FacebookConnectResponseObtainedSignal { get; set; }

        [Inject]
        public SetPlayerIDSignal SetPlayerIDSignal { get; set; }

        /// <summary>
        /// Created here rather than injected; listeners attach through the property.
        /// </summary>
        private readonly Signal successfullyLoggedinSignal = new Signal();

        public Signal SuccessfullyLoggedinSignal
        {
            get { return successfullyLoggedinSignal; }
        }

        public bool IsBaasAvailable()
        {
            return GS.Available;
        }

        /// <summary>
        /// Registers a new account. When the user name is taken, the same user name and password
        /// are tried as a sign-in, so a returning player gets back in; if that fails too, the
        /// registration's error is what the screen gets.
        /// </summary>
        public void RegisterWithCredentials(string email, string nickName, string password)
        {
            new RegistrationRequest()
                .SetUserName(email)
                .SetDisplayName(nickName)
                .SetPassword(password)
                .Send((response) =>
                {
                    // Kept so the fallback can report the registration error instead of the
                    // sign-in error.
                    GSData errors = response.Errors;
                    // Only a USERNAME error of exactly TAKEN triggers the fallback; any other
                    // error goes straight to the screen.
                    if (response.HasErrors && errors.GetString("USERNAME") == "TAKEN")
                    {
                        new AuthenticationRequest()
                            .SetUserName(email)
                            .SetPassword(password)
                            .Send((authResponse) =>
                            {
                                if (authResponse.HasErrors)
                                {
                                    // The sign-in's own errors are dropped, so the screen sees why
                                    // registration failed.
                                    Answer(errors, null, null);
                                }
                                else
                                {
                                    Answer(null, authResponse.UserId, authResponse.DisplayName);
                                }
                            });
                    }
                    else
                    {
                        // On success errors is passed as null, which is what makes Answer sign the
                        // player in.
                        Answer(response.HasErrors ? errors : null, response.UserId, response.DisplayName);
                    }
                });
        }

        /// <summary>
        /// Registers a new account only; a taken user name is answered as an error.
        /// </summary>
        public void RegisterWithNewCredentials(string email, string nickName, string password)
        {
            new RegistrationRequest()
                .SetUserName(email)
                .SetDisplayName(nickName)
                .SetPassword(password)
                .Send((response) => Answer(response.HasErrors ? response.Errors : null, response.UserId, response.DisplayName));
        }

        public void LoginWithFB(string AuthToken)
        {
            new FacebookConnectRequest()
                .SetAccessToken(AuthToken)
                .Send((response) =>
                {
                    // A failed connect dispatches nothing, so listeners get no answer at all.
                    if (response.HasErrors)
                    {
                        Debug.Log("Facebook connect failed: " + response.Errors.JSON);
                        return;
                    }
                    // The player ID and login signal go out before the display name.
                    SignedIn(response.UserId);
                    FacebookConnectResponseObtainedSignal.Dispatch(new FBConnectResponse() { DisplayName = response.DisplayName });
                });
        }

        private void Answer(GSData errors, string userId, string displayName)
        {
            // Errors starts empty, so listeners can read it without a null check.
            RegistrationResponseDataObject answer = new RegistrationResponseDataObject()
            {
                HasErrors = errors != null,
                DisplayName = displayName,
                Errors = new Dictionary<string, string>()
            };
            if (errors != null)
            {
                // Every error value is flattened to a string under its original key.
                foreach (KeyValuePair<string, object> error in errors.BaseData)
                {
                    answer.Errors[error.Key] = errors.GetString(error.Key);
                }
            }
            else
            {
                // Sign-in runs before the answer is dispatched.
                SignedIn(userId);
            }
            RegistrationResponseObtainedSignal.Dispatch(answer);
        }

        private void SignedIn(string userId)
        {
            // The ID signal always fires before the login signal.
            SetPlayerIDSignal.Dispatch(userId);
            successfullyLoggedinSignal.Dispatch();
        }
    }
}
