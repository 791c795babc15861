/*
 * Holds the hint popup's UI and the target screen name that the mediator sets. BtnClickSignal is
 * created with the object, so listeners can attach at any time.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

public class ShowHintPopupView : View{
	public Text Message;
	public Text ButtonText;
	internal Signal BtnClickSignal = new Signal();
	public GameObject Notification;
	public string sceneToLoad;

	public void OnBtnClick(){
		BtnClickSignal.Dispatch();
	}
}
