/*
 * Connects the exit popup's buttons to their actions: Confirm quits the application and Cancel
 * hides the popup object. OnRegister initializes the view before subscribing because Initialize
 * creates the ClickedSignal being listened to. Any other MainMenuType value is ignored.
 */
using WelraVia.JB.Common;
using strange.extensions.injector.api;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.MainMenu
{
	public class ExitPopupMediator : Mediator
	{
        [Inject] public ExitPopupView ExitPopupView { get; set; }
        public override void OnRegister()
		{
			ExitPopupView.Initialize();
			ExitPopupView.ClickedSignal.AddListener(OnClick);
		}

		private void OnClick(MainMenuType type)
		{
			switch(type)
			{				
				case MainMenuType.Confirm: Confirm(); break;
				case MainMenuType.Cancel: Cancel(); break;
			}	
		}
        void Confirm()
        {
                Application.Quit();

       }
        void Cancel()
        {
            ExitPopupView.ExitPopup.SetActive(false);

        }
    }
}
