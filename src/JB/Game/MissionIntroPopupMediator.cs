/*
 * Wires the mission intro popup. The show signal sets the intro text, shows the popup and blocks
 * input. Okay hides it, unblocks input and dispatches PlayerReadySignal. In multiplayer episodes,
 * a routine hides the Okay button and waits until the service is ready. It then runs a
 * three-second Ready/Set/Fight countdown and takes the Okay path itself.
 */
using System.Collections;
using System.Collections.Generic;
using Welravia.Modules.RT.Service;
using WelraVia.JB.Episodes;
using Newtonsoft.Json.Linq;
using strange.extensions.mediation.impl;
using UnityEngine;
namespace WelraVia.JB.Game
{
	[Mediates(typeof(MissionIntroPopupView))]
	public class MissionIntroPopupMediator:Mediator
	{
		[Inject]
		public IBaasRTMultiplayerService MultiplayerService{get;set;}

		[Inject]
		public MissionIntroPopupView MissionIntroPopupView{get;set;}
		
		[Inject]
		public ShowMissionIntroPopupSignal ShowMissionIntroPopupSignal { get; set; }
		
		[Inject]
		public ShowInputBlockerPopupSignal ShowInputBlockerPopupSignal { get; set; }
		
		[Inject]
		public HideInputBlockerPopupSignal HideInputBlockerPopupSignal { get; set; }
		
		[Inject]
		public PlayerReadySignal PlayerReadySignal { get; set; }

		[Inject]
		public IRoutineRunner RoutineRunner{get;set;}

		[Inject]
		public IEpisode Episode{get;set;}
		
		public override void OnRegister()
		{
			// The view's click signal is created in Initialize, so this must run before
			// AddListener.
			MissionIntroPopupView.Initialize();
			MissionIntroPopupView.OnOkayClickSignal.AddListener( OnOkayClick );
			ShowMissionIntroPopupSignal.AddListener( ShowMissionIntroPopup );

			if (Episode.EpisodeType == EpisodeType.Multiplayer)
			{
				// The routine runs on RoutineRunner, not on this mediator's own coroutines.
				RoutineRunner.StartRoutine(DisableButtonUntilMultiplayerReady());
			}
		}
		
		public override void OnRemove()
		{
			MissionIntroPopupView.OnOkayClickSignal.RemoveListener( OnOkayClick );
			ShowMissionIntroPopupSignal.RemoveListener( ShowMissionIntroPopup );
		}

		private void ShowMissionIntroPopup( ImageTextPair imageTextPair)
		{
			MissionIntroPopupView.Intro.text = imageTextPair.Text;
			MissionIntroPopupView.Show();
			ShowInputBlockerPopupSignal.Dispatch();
		}
		
		private void OnOkayClick()
		{
			MissionIntroPopupView.Hide();
			HideInputBlockerPopupSignal.Dispatch();
			PlayerReadySignal.Dispatch();
		}

		private IEnumerator DisableButtonUntilMultiplayerReady()
		{
			// If the episode is multiplayer but the service is not in a multiplayer match, nothing
			// happens and the Okay button stays usable.
			if (!MultiplayerService.IsMultiplayerMatch)
				yield break;

			// Looks for a child named "Okay" under this object's transform.
			transform.Find("Okay").gameObject.SetActive(false);

			// Checks readiness once per frame until the service reports ready.
			while (!MultiplayerService.IsReady)
				yield return new WaitForEndOfFrame();


			MissionIntroPopupView.Intro.text = "Ready?";
			yield return new WaitForSeconds(1f);
			MissionIntroPopupView.Intro.text += " Set?";
			yield return new WaitForSeconds(1f);
			MissionIntroPopupView.Intro.text += " Fight!";
			yield return new WaitForSeconds(1f);
			
			// Reuses the Okay handler, so the popup closes and the ready signal fires just as on a
			// manual click.
			OnOkayClick();

		}
	}
}
