namespace WelraVia.Modules.Common.Popup
{
	/// <summary>
	/// Base of the confirmation popups: Initialize, Show, Hide and the continue and close click
	/// signals, as in PopupView.
	/// </summary>
	public abstract class ConfirmationPopup : WelraVia.JB.PopupView {}
}
