/*
 * Starts the scene load as soon as it registers and flickers the loading label's colour while
 * waiting.
 */
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using System;
using UnityEngine;

namespace WelraVia.JB.Loading
{
    [Mediates(typeof(LoadingView))]
    public class LoadingMediator : Mediator
    {
        [Inject]
        public LoadingView LoadingView { get; set; }

        [Inject]
        public LoadNextSceneSignal LoadNextSceneSignal { get; set; }

        /// <summary>
        /// Dispatching LoadNextSceneSignal runs LoadNextSceneCommand through the loading context's
        /// command binding.
        /// </summary>
        public override void OnRegister()
        {
            LoadingView.LoadingText.text = "Loading";
            LoadNextSceneSignal.Dispatch();
        }

        /// <summary>
        /// Picks a random opaque colour on every fixed-timestep tick, so the flicker follows the
        /// physics step rather than the frame rate.
        /// </summary>
        public void FixedUpdate()
        {
            LoadingView.LoadingText.color = new UnityEngine.Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
        }
    }
}
