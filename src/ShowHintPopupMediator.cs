/*
 * Shows hints that arrive on HintPopupSignal by filling the view's text, saving the target screen
 * name and activating the notification. When the hint button is pressed, that saved name picks one
 * of five visit signals; any other name dispatches nothing.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using WelraVia.JB.ShowHintPopup;

public class ShowHintPopupMediator : Mediator {

	[Inject]
	public HintPopupSignal hintPopupSignal{get;set;}

	[Inject]
	public ShowHintPopupView hintPopupView{get;set;}

    [Inject]
    public VisitAchievementsSignal visitAchievementsSignal { get; set;}

    [Inject]
    public VisitQuestsSignal visitQuestsSignal { get; set;}

    [Inject]
    public VisitMatchMakingSignal visitMatchMakingSignal { get; set;}

    [Inject]
    public VisitDeckSignal visitDeckSignal { get; set;}

    [Inject]
    public VisitShopSignal visitShopSignal { get; set;}

	public override void OnRegister ()
	{
		hintPopupSignal.AddListener (ShowHintPopupData);
		hintPopupView.BtnClickSignal.AddListener (OnBtnClick);
	}

	public override void OnRemove ()
	{
		hintPopupSignal.RemoveListener (ShowHintPopupData);
		hintPopupView.BtnClickSignal.RemoveListener (OnBtnClick);
	}

	/// <summary>
	/// The names are matched exactly and are case-sensitive; "Shop", for example, triggers
	/// VisitShopSignal, which ShopMediator answers by opening its cards list.
	/// </summary>
	private void OnBtnClick(){
      	Debug.Log("Scene to load ==> "+ hintPopupView.sceneToLoad);

        if (hintPopupView.sceneToLoad == "Achievements")
        {
            visitAchievementsSignal.Dispatch();
        }
        else if (hintPopupView.sceneToLoad == "ActiveQuests")
        {
            visitQuestsSignal.Dispatch();
        }
        else if (hintPopupView.sceneToLoad == "MatchMaking")
        {
            visitMatchMakingSignal.Dispatch();
        }
        else if (hintPopupView.sceneToLoad == "Deck")
        {
            visitDeckSignal.Dispatch();
        }
        else if (hintPopupView.sceneToLoad == "Shop")
        {
            visitShopSignal.Dispatch();
        }
	}

	/// <summary>
	/// Returns without changes when the view's Message text field is not assigned, so the
	/// notification is not shown.
	/// </summary>
	private void ShowHintPopupData(ShowHintResponse hints){
		if(hintPopupView.Message==null){
			return;
		}

		hintPopupView.Message.text = hints.Message;
		hintPopupView.ButtonText.text = hints.ButtonName;
		hintPopupView.sceneToLoad = hints.SceneToLoad;

		hintPopupView.Notification.SetActive (true);
	}
}
