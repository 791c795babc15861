/*
 * Blocker view that reports clicks through ClickSignal, which exists only after Initialize has
 * run.
 */
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace WelraVia.JB.Map
{
    public class MapInputBlockerPopupView : PopupView
    {
        internal Signal ClickSignal { get; private set; }

        internal void Initialize()
        {
            base.Initialize();
            ClickSignal = new Signal();
        }

        public void OnClick()
        {
            ClickSignal.Dispatch();
        }
	}
}
