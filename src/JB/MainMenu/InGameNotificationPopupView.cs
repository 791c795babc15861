/*
 * Popup view with text fields for a notification; Initialize runs the base setup and then hides
 * the popup, so it starts closed.
 */
using WelraVia.Modules.Common.Popup;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.MainMenu
{
public class InGameNotificationPopupView : ConfirmationPopup
{
	public Text NotificationButtonText;
  public Text NotificationText;
	public Text BalooText;

  public void Initialize()
  {
			base.Initialize();
			Hide();
  }

}
}
