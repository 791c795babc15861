/*
 * Popup with an intro text whose Okay button, through OnOkayClick, dispatches a signal that the
 * mediator listens to. Initialize must create that signal first.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using WelraVia.JB.Episodes;
namespace WelraVia.JB.Game
{
	public class MissionIntroPopupView : PopupView
	{
		public Text Intro;

		internal Signal OnOkayClickSignal { get; private set; }

		internal void Initialize()
		{
			base.Initialize();
			OnOkayClickSignal = new Signal();
		}

		public void OnOkayClick()
		{
			OnOkayClickSignal.Dispatch();
		}
	}
}
