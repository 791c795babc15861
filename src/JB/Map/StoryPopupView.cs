/*
 * Story popup view with text, image, next-button label, skip button and a reference to the spell
 * popup. Next and Skip clicks go out through a single signal that carries the click type.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Map
{
    public class StoryPopupView : PopupView
    {
        public Text Text;
        public Image Image;
        public Text NextButtonText;
        public Button SkipButton;
		public GameObject SpellPopup;

        internal Signal<StoryPopupClickType> ClickSignal { get; private set; }

        internal void Initialize()
        {
            // Runs the base popup setup before creating the click signal.
            base.Initialize();

            ClickSignal = new Signal<StoryPopupClickType>();
        }

        public void OnNextClick()
        {
            ClickSignal.Dispatch(StoryPopupClickType.Next);
        }

        public void OnSkipClick()
        {
            ClickSignal.Dispatch(StoryPopupClickType.Skip);
        }
    }
}
