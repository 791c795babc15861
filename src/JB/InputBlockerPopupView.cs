/*
 * Adds nothing to PopupView; its mediator shows and hides it.
 */
using strange.extensions.mediation.impl;

namespace WelraVia.JB
{
	public class InputBlockerPopupView : PopupView
	{
		
	}
}
