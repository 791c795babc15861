/*
 * Turns the exit popup's Confirm and Cancel presses into ClickedSignal dispatches, each first
 * instantiating the ButtonClick sound prefab loaded from Resources. Initialize creates
 * ClickedSignal, so it must run before either handler is called.
 */
using WelraVia.JB.Common;
using WelraVia.JB.HUD;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.MainMenu
{
	public class ExitPopupView : View 
	{
    
        public GameObject ExitPopup;
        public Signal<MainMenuType> ClickedSignal { get; set; }

		public void Initialize()
		{
			ClickedSignal = new Signal<MainMenuType>();
		}

        public void OnConfirmClick()
        {
            Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
            ClickedSignal.Dispatch(MainMenuType.Confirm);
        }

        public void OnCancelClick()
        {
            Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
            ClickedSignal.Dispatch(MainMenuType.Cancel);

        }
    }
}
