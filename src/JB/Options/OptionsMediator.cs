/*
 * Turns user actions on an OptionsView into handling. OnRegister creates the view's click signal
 * and subscribes OnClick, and OnRemove unsubscribes it. Each frame, Update treats the Escape key
 * as Back on Android and in the Windows editor. OnClick routes each OptionsType to its handler:
 * Back hides the view's GameObject, and the other handlers only write a log line.
 */
using WelraVia.JB;
using WelraVia.JB.Options;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace WelraVia.JB.Options
{
    public class OptionsMediator : Mediator
    {
        [Inject] public OptionsView OptionsView { get; set; }

        public override void OnRegister()
        {
            // Initialize must come before AddListener because it is what creates ClickSignal.
            // Calling it again would replace the signal with a new one and lose listeners added to
            // the old one.
            OptionsView.Initialize();
            OptionsView.ClickSignal.AddListener(OnClick);
        }

        public override void OnRemove()
        {
            OptionsView.ClickSignal.RemoveListener(OnClick);
        }

        public void Update()
        {
            // On Android the hardware back button reports KeyCode.Escape, so it acts the same as
            // the on-screen Back control.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Back();
                }

            }
        }

        private void OnClick(OptionsType type)
        {
            switch (type)
            {
                case OptionsType.Back:
                    Back();
                    break;
                case OptionsType.Facebook:
                    FacebookConnection();
                    break;
                case OptionsType.Google:
                    GoogleConnection();
                    break;
                case OptionsType.GameDialogues:
                    ToggleGameDialogues();
                    break;
                case OptionsType.MusicEffects:
                    ChangeMusicValue();
                    break;
                case OptionsType.SoundEffects:
                    ChangeSoundValue();
                    break;
                case OptionsType.ConectedDevices:
                    ToggleConnectedDevices();
                    break;
            }
        }

        private void FacebookConnection()
        {
            Debug.Log("facebook login/logout clicked");
        }

        private void GoogleConnection()
        {
            Debug.Log("google login/logout clicked");
        }

        private void ToggleGameDialogues()
        {
            Debug.Log("Game Dialogues toggled");
        }

        private void ChangeMusicValue()
        {
            Debug.Log("Music value changed");
        }

        private void ChangeSoundValue()
        {
            Debug.Log("Sound value changed");
        }

        private void ToggleConnectedDevices()
        {
            Debug.Log("Connected devices toggled");
        }

        private void Back()
        {
            OptionsView.gameObject.SetActive(false);
        }
    }
}
